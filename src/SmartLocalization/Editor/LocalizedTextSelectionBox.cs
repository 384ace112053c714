using UnityEngine;
using MaterialUI;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Rewrites a selection box's items and default text from localization keys whenever the
	/// language changes.
	/// </summary>
	[RequireComponent(typeof(SelectionBoxConfig))]
	public class LocalizedTextSelectionBox : MonoBehaviour
	{
		private string[] localizedKey;
		private SelectionBoxConfig textObject;

		// Use this for initialization
		void Start ()
		{
			textObject = GetComponent<SelectionBoxConfig>();

			var languageManager = LanguageManager.Instance;

			// Run first update now that we are ready for updates.
			languageManager.OnChangeLanguage += OnChangeLanguage;
			OnChangeLanguage(languageManager);
		}
	
		void OnDestroy()
		{
			if(LanguageManager.HasInstance)
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		/// <summary>
		/// Event handler for changing of the current language.
		/// Changes the text label of this component.
		/// </summary>
		/// <param name="languageManager">Sender. </param>
		private void OnChangeLanguage(LanguageManager languageManager)
		{
			// listLocalization needs at least as many keys as listItems. The items are overwritten
			// in place.
			for (int i = 0; i < textObject.listItems.Length; i++)
			{
				textObject.listItems[i] = LanguageManager.Instance.GetTextValue(textObject.listLocalization[i]);
			}

			textObject.defaultItem = LanguageManager.Instance.GetTextValue(textObject.defaultLocalization);

			// A negative currentSelection means nothing is chosen, so the default item is shown.
			if(textObject.currentSelection < 0)
			{
				textObject.selectedText.text = textObject.defaultItem;
			}
			else
			{
				textObject.selectedText.text = textObject.listItems[textObject.currentSelection];
			}
		} 
	}
}
