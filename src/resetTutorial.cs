/*
 * Counts calls while the tutorial is marked done; the fifth call clears the flag, shows the reset
 * icon, starts its FadeOutIn and restarts the count.
 */
using UnityEngine;

public class resetTutorial : MonoBehaviour
{
	public GameObject resetIcon;
	private int counter = 0;
			
	public void ResetTutorial () {
		if (PlayerPrefs.GetInt("doneTutorial") == 1) {
			counter++;
			if (counter == 5) {
				resetIcon.SetActive(true);
				resetIcon.GetComponent<CanvasGroup>().alpha = 1;
				resetIcon.GetComponent<FadeOutIn>().RunFade(false);
				PlayerPrefs.SetInt("doneTutorial", 0);
				counter = 0;
			}
		}
	}
}
