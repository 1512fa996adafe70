/*
 * Fills the game-over prompt and its two button labels with text looked up from the shared
 * Localizer by key, once when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverLocalization : MonoBehaviour
{
    public Text Question;
    public Text YesBtn;
    public Text HomeBtn;

    void Start()
    {
        SetLanguage();
    }

    void SetLanguage()
    {
        Question.text = Singleton<Localizer>.Instance.GetLocalizedValue("DREAMAGAIN");
        YesBtn.text = Singleton<Localizer>.Instance.GetLocalizedValue("YES");
        HomeBtn.text = Singleton<Localizer>.Instance.GetLocalizedValue("HOME");
    }
}
