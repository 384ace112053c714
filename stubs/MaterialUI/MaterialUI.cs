// Stand-in for the MaterialUI package's dialog box, selection box, switch and tag animation components,
// with the members that the project calls.
using UnityEngine;
using UnityEngine.UI;

namespace MaterialUI
{
	public class DialogBoxConfig : MonoBehaviour
	{
		public bool canClickBackgroundToCancel = true;
		public float animationDuration = 0.5f;
		public ModeManagerSelection modeManager;

		public void Awake()
		{
		}

		public void Start()
		{
		}

		/// <summary>Shows the dialog.</summary>
		public void Open()
		{
			gameObject.SetActive(true);
		}

		/// <summary>Hides the dialog.</summary>
		public void Close()
		{
			gameObject.SetActive(false);
		}
	}

	public class SelectionBoxConfig : MonoBehaviour
	{
		public string[] listItems = new string[0];
		public string[] listLocalization = new string[0];
		public string defaultItem;
		public string defaultLocalization;
		public int currentSelection = -1;
		public Text selectedText;
	}

	public class SwitchConfig : MonoBehaviour
	{
		public bool isOn;

		public void TurnOn()
		{
			isOn = true;
		}

		public void TurnOff()
		{
			isOn = false;
		}
	}

	public class EZAnim : MonoBehaviour
	{
		/// <summary>Plays the animation of that tag: sets that trigger on the object's Animator.</summary>
		public void AnimateByTag(string tag)
		{
			GetComponent<Animator>().SetTrigger(tag);
		}
	}
}
