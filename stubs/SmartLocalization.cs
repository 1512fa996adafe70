// Small working replacement for the Smart Localization asset (SmartLocalization.LanguageManager):
// it reads the game's language files, Resources/SmartLocalizationLanguage/Language.CODE.resx beside
// the program, plain resx with one <data name="KEY"><value>text</value></data> a text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>
        /// Made on first use.
        /// </summary>
        public static LanguageManager Instance => instance ??= new LanguageManager();
        public static bool HasInstance => instance != null;

        public event Action<LanguageManager> OnChangeLanguage;

        /// <summary>
        /// Takes the texts of that language's file as the current ones.
        /// </summary>
        public void ChangeLanguage(string languageCode)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "SmartLocalizationLanguage", "Language." + languageCode + ".resx");
            texts = XDocument.Load(file).Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
            OnChangeLanguage?.Invoke(this);
        }

        public string GetTextValue(string key) => texts.GetValueOrDefault(key);
    }
}
