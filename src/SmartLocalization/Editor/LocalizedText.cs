/*
 * Fills the required Text from the language manager using localizedKey, at Start and again on
 * every language change. On destroy it unsubscribes if the manager still exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	[RequireComponent( typeof( Text ) )]
	public class LocalizedText : MonoBehaviour
	{
		/// <summary>
		/// Localized Key.
		/// </summary>
		public string localizedKey = "INSERT_KEY_HERE";
	
		private Text textObject;

		//Execute on game startup
		void Start()
		{
			textObject = GetComponent<Text>();
			var languageManager = LanguageManager.Instance;
			languageManager.OnChangeLanguage += OnChangeLanguage;
			// Called once directly, so the text is set before any change event fires.
			OnChangeLanguage(languageManager);
		}

		void OnDestroy()
		{
			if( LanguageManager.HasInstance )
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		void OnChangeLanguage( LanguageManager languageManager )
		{
			textObject.text = LanguageManager.Instance.GetTextValue( localizedKey );
		}
	}
}
