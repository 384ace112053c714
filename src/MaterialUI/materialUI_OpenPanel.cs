/*
 * Opens a dialog panel and switches between control settings. A button index shows the panel,
 * turns the matching toggle on after delay seconds and records the choice, then hides the panel
 * after another delay. currentSetting and lastSetting track the active choice, and each change is
 * saved to PlayerPrefs under "changeControls".
 */
using UnityEngine;
using System.Collections;

namespace MaterialUI
{
	public class materialUI_OpenPanel : MonoBehaviour {

		public GameObject openedPanel;
		public UnityEngine.UI.Toggle[] settingToggle;

		public GameObject[] settingButton;
		int currentSetting;
		int lastSetting;
		public float delay;

		void Start () {
			if (settingToggle.Length > 0)
				currentSetting = 0;
		}
		
		public void MouseDown () {
			openedPanel.SetActive(true);
			openedPanel.GetComponent<DialogBoxConfig> ().Open ();
		}

		public void ButtonControls (int toggleNumber) {
			StartCoroutine (Change (toggleNumber));
		}
		
		IEnumerator Change (int number) {
			openedPanel.SetActive(true);
			yield return new WaitForSeconds (delay);
			settingToggle[number].isOn = true;
			ArraySet (number);
			yield return new WaitForSeconds (delay);
			openedPanel.SetActive(false);
		}
		
		public void ArraySet (int value){
			currentSetting = value;
			if (currentSetting != lastSetting) {
				// Moves the previously chosen button to the end of its parent's children, so it is
				// drawn on top.
				settingButton [lastSetting].transform.SetAsLastSibling ();
				lastSetting = currentSetting;
			}
			PlayerPrefs.SetInt ("changeControls", value);
		}
	}
}
