using UnityEngine;

/// <summary>
/// General utility used to enable objects, components within the scene
/// </summary>
public class CameraOn : MonoBehaviour
{
	public GameObject animationStart;
	public GameObject orbitButton;
	public GameObject topMenuBar;

	/// <summary>
	/// Enables camera component
	/// </summary>
	public void turnOn()
	{
		// Needs a Camera on this object. The intro object is hidden as the view goes live.
		gameObject.GetComponent<Camera>().enabled = true;
		animationStart.SetActive(false);

		// Both objects need an EZAnim with a "show" tag.
		orbitButton.GetComponent<MaterialUI.EZAnim>().AnimateByTag("show");
		topMenuBar.GetComponent<MaterialUI.EZAnim>().AnimateByTag("show");
	}
	
	/// <summary>
	/// Enables camera movement
	/// </summary>
	public void controlsOn()
	{
		// Needs a CameraMoveTouchscreen on this object.
		gameObject.GetComponent<CameraMoveTouchscreen>().enabled = true;
	}
}
