/*
 * Restores the language saved in PlayerPrefs under "lang", falling back to keyKR, and applies it
 * through the LanguageManager. GetLocalizedValue then reads text for the active language.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.Advertisements;





public class Localizer : Singleton<Localizer> {

    private LanguageManager LM;

    public string keyEN = "en";
    public string keyKR = "ko";
       
    private string playerPrefsKey = "lang";

	public Localizer() {
        LM = LanguageManager.Instance;
        string prev_lang = PlayerPrefs.GetString(this.playerPrefsKey);
        
        if(prev_lang == string.Empty) {
            prev_lang = this.keyKR;
        }

        this.SetLanguage(prev_lang);



    }

    public string currentLanguage {
        get;
        private set;
    }

	public void SetLanguage(string key) {
		
		this.LM.ChangeLanguage(key);		

        // The language manager is switched on every call, but PlayerPrefs is written only when the
        // key differs from the current one.
        if(this.currentLanguage != key) {
            this.currentLanguage = key;

            PlayerPrefs.SetString(this.playerPrefsKey, this.currentLanguage);
            PlayerPrefs.Save();
        }
		
		
	}



	public string GetLocalizedValue(string key) {
        				
		return LM.GetTextValue(key);
	}
    
}
