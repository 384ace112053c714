using UnityEngine;

/// <summary>
/// Tutorial made of pages, one shown at a time
/// </summary>
public class TutorialPanel : MonoBehaviour
{
	public GameObject[] pages;

	public void JumpTo(int index)
	{
		for (int i = 0; i < pages.Length; i++)
			pages[i].SetActive(i == index);
	}
}
