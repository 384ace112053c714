using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// Swaps this Image's sprite to match the current language.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class LocalizedImage : MonoBehaviour
    {

        private Image imageObject;

        public LanguagesOptions[] language;

        // Use this for initialization
        void Start ()
		{
			imageObject = GetComponent<Image>();

			var languageManager = LanguageManager.Instance;

			// Run first update now that we are ready for updates.
			languageManager.OnChangeLanguage += OnChangeLanguage;
			// Subscribing only catches later changes, so the current language is applied now.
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
		/// Changes the sprite of this component.
		/// </summary>
		/// <param name="languageManager">Sender. </param>
		private void OnChangeLanguage(LanguageManager languageManager)
		{
			var code = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;

			// With no matching code, the sprite stays unchanged. If several entries share a code,
			// the last one wins.
			for (int i = 0; i < language.Length; i++)
			{	
				if (language[i].languageCode == code)
				{
					imageObject.sprite = language[i].languageSprite;
				}
			}
		}

        
    }
	[Serializable]
    public class LanguagesOptions
    {
        public string languageCode;
        public Sprite languageSprite;
    }
}
