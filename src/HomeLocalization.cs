/*
 * Switches the home, credits and description screens between Korean and other languages.
 * SetLanguage is the single entry point: Start runs it with the Localizer's current language, and
 * it can be called again with a new key. Each call recolors the two language labels, swaps the
 * logo and timeline sprites, tells the Localizer the new language, and then re-reads every text
 * label from it. Any key other than "ko" takes the English branches for colors and sprites, while
 * the texts come from whatever the Localizer returns for that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeLocalization : MonoBehaviour
{
    /// <summary>
    /// Tint for whichever language label is selected; deactiveColor goes on the other one.
    /// </summary>
    public Color activeColor;
    public Color deactiveColor;
    public Text KOR;
    public Text ENG;

    public Text H_STARTBTN;
    public Text H_RANKBTN;
    public Text H_MADEBYBTN;

    public Text H_DESCRIPTION;
    public Text D_DEVELOPERS;
    public Text D_DESIGNERS;
    public Text D_MARKETERS;
    public Text D_EXPLAIN;
    public Text D_DEVELOPERSNAME;
    public Text D_DESIGNERSNAME;
    public Text D_MARKETERSNAME;

    public Text DES_GAMEINTRO;

    public Text WRIGHTBROTHER;
    public Text KAMIKAZE;
    public Text DAEPODONG;
    public Text STEALTH;
    public Text WHALE;
    public Text GAIN;

    public Text WRIGHTBROTHER_DETAIL;
    public Text KAMIKAZE_DETAIL;
    public Text DAEPODONG_DETAIL;
    public Text STEALTH_DETAIL;
    public Text WHALE_DETAIL;
    public Text GAIN_DETAIL;

    /// <summary>
    /// Logo sprite pair; the chosen sprite goes onto all three logo images at once.
    /// </summary>
    public Sprite KOR_LOGO;
    public Sprite ENG_LOGO;

    /// <summary>
    /// Per-language art for the past, present and future description images, chosen in
    /// SetTimeIconLanguage.
    /// </summary>
    public Sprite KOR_PAST;
    public Sprite ENG_PAST;
    public Sprite KOR_PRESENT;
    public Sprite ENG_PRESENT;
    public Sprite KOR_FUTURE;
    public Sprite ENG_FUTURE;

    public Image DESCRIP_PAST;
    public Image DESCRIP_PRESENT;
    public Image DESCRIP_FUTURE;
    
    public Image H_LOGO;
    public Image D_LOGO;
    public Image DESCRIP_LOGO;

    void Start()
    {
        // Reapplies the language the Localizer already holds, so the screen matches it on load.
        SetLanguage(Singleton<Localizer>.Instance.currentLanguage);
    }

    public void SetLanguage(string key)
    {
        SetBtnColors(key);
        SetLogoLanguage(key);
        SetTimeIconLanguage(key);

        // The Localizer is switched before the lookups below; otherwise each label would get text
        // in the previous language.
        Singleton<Localizer>.Instance.SetLanguage(key);

        H_STARTBTN.text = Singleton<Localizer>.Instance.GetLocalizedValue("START");
        H_RANKBTN.text = Singleton<Localizer>.Instance.GetLocalizedValue("RANK");
        H_MADEBYBTN.text = Singleton<Localizer>.Instance.GetLocalizedValue("MADEBY");


        H_DESCRIPTION.text = Singleton<Localizer>.Instance.GetLocalizedValue("DESCRIPTION");
        D_DEVELOPERS.text = Singleton<Localizer>.Instance.GetLocalizedValue("DEVELOPERS");
        D_DESIGNERS.text = Singleton<Localizer>.Instance.GetLocalizedValue("DESIGNERS");
        D_MARKETERS.text = Singleton<Localizer>.Instance.GetLocalizedValue("MARKETERS");
        D_EXPLAIN.text = Singleton<Localizer>.Instance.GetLocalizedValue("EXPLAIN");
        D_DEVELOPERSNAME.text = Singleton<Localizer>.Instance.GetLocalizedValue("DEVELOPERSNAME");
        D_DESIGNERSNAME.text = Singleton<Localizer>.Instance.GetLocalizedValue("DESIGNERSNAME");
        D_MARKETERSNAME.text = Singleton<Localizer>.Instance.GetLocalizedValue("MARKETERSNAME");

        DES_GAMEINTRO.text = Singleton<Localizer>.Instance.GetLocalizedValue("GAMEINTRO");

        WRIGHTBROTHER.text = Singleton<Localizer>.Instance.GetLocalizedValue("WRIGHTBROTHER");
        KAMIKAZE.text = Singleton<Localizer>.Instance.GetLocalizedValue("KAMIKAZE");
        DAEPODONG.text = Singleton<Localizer>.Instance.GetLocalizedValue("DAEPODONG");
        STEALTH.text = Singleton<Localizer>.Instance.GetLocalizedValue("STEALTH");
        WHALE.text = Singleton<Localizer>.Instance.GetLocalizedValue("WHALE");
        GAIN.text = Singleton<Localizer>.Instance.GetLocalizedValue("GAIN");

        WRIGHTBROTHER_DETAIL.text = Singleton<Localizer>.Instance.GetLocalizedValue("WRIGHTBROTHERDETAIL");
        KAMIKAZE_DETAIL.text = Singleton<Localizer>.Instance.GetLocalizedValue("KAMIKAZEDETAIL");
        DAEPODONG_DETAIL.text = Singleton<Localizer>.Instance.GetLocalizedValue("DAEPODONGDETAIL");
        STEALTH_DETAIL.text = Singleton<Localizer>.Instance.GetLocalizedValue("STEALTHDETAIL");
        WHALE_DETAIL.text = Singleton<Localizer>.Instance.GetLocalizedValue("WHALEDETAIL");
        GAIN_DETAIL.text = Singleton<Localizer>.Instance.GetLocalizedValue("GAINDETAIL");

    }

    /// <summary>
    /// Only the exact key "ko" highlights KOR; any other key, including an unknown one, highlights
    /// ENG.
    /// </summary>
    private void SetBtnColors(string key)
    {
        if (key == "ko")
        {
            KOR.color = activeColor;
            ENG.color = deactiveColor;
        }

        else
        {
            KOR.color = deactiveColor;
            ENG.color = activeColor;
        }
    }

    /// <summary>
    /// Uses the same "ko"-or-else test as SetBtnColors, so logos and button colors agree for any
    /// key.
    /// </summary>
    private void SetLogoLanguage(string key)
    {
        if (key == "ko")
        {
            H_LOGO.sprite = KOR_LOGO;
            D_LOGO.sprite = KOR_LOGO;
            DESCRIP_LOGO.sprite = KOR_LOGO;
        }

        else
        {
            H_LOGO.sprite = ENG_LOGO;
            D_LOGO.sprite = ENG_LOGO;
            DESCRIP_LOGO.sprite = ENG_LOGO;
        }
    }

    /// <summary>
    /// Picks the three timeline sprites as one set, so past, present and future never mix
    /// languages.
    /// </summary>
    private void SetTimeIconLanguage(string key)
    {
        if (key == "ko")
        {
            DESCRIP_PAST.sprite = KOR_PAST;
            DESCRIP_PRESENT.sprite = KOR_PRESENT;
            DESCRIP_FUTURE.sprite = KOR_FUTURE;
        }

        else
        {
            DESCRIP_PAST.sprite = ENG_PAST;
            DESCRIP_PRESENT.sprite = ENG_PRESENT;
            DESCRIP_FUTURE.sprite = ENG_FUTURE;
        }
    }
}
