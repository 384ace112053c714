// Stand-in for the SmartLocalization package's LanguageManager: the app's language choice, with the texts
// of the loaded language, handed in by the caller of ChangeLanguage.
using System.Collections.Generic;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;
	}

	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance => instance ?? (instance = new LanguageManager());
		public static bool HasInstance => instance != null;
		public event ChangeLanguageEventHandler OnChangeLanguage;
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; } = new SmartCultureInfo();

		/// <summary>Loads the texts of the language and tells every listener.</summary>
		public void ChangeLanguage(string languageCode, Dictionary<string, string> languageTexts)
		{
			CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = languageCode };
			texts = languageTexts;
			OnChangeLanguage?.Invoke(this);
		}

		public string GetTextValue(string key) => texts.TryGetValue(key, out string value) ? value : null;
	}
}
