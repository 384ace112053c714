using UnityEngine;

/// <summary>
/// Opens adresUrl from the button that holds it
/// </summary>
public class URLOpener : MonoBehaviour
{
	public string adresUrl;

	public void OpenURL()
	{
		Application.OpenURL(adresUrl);
	}
}
