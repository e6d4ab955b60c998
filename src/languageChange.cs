/*
 * Applies the stored language to menu sprites and panel texts. On Awake it stores a default based
 * on the system language if none is saved, then applies it. While enabled, it applies it again on
 * each UIMessager.LanguageChangeEvent. Value 1 selects Chinese, and 0 selects English.
 */
using UnityEngine;

using UnityEngine.UI;

public class languageChange : MonoBehaviour {
    public Image mainMenuImg;
    public Sprite mainMenuImgCHN;
    public Sprite mainMenuImgENG;

    public Image TaptoStart;
    public Sprite TaptoStartCHN;
    public Sprite TaptoStartENG;

    public Image RatePnlImg;
    public Sprite RatePnlImgCHN;
    public Sprite RatePnlImgENG;

    public Image RateBtnImg;
    public Sprite RateBtnImgCHN;
    public Sprite RateBtnImgENG;

    public Image LoadingImg;

    public Text quitPnlText;
    public Text quitPnlYexText;
    public Text quitPnlNoText;

    public Text SelectLvlText;

    public Text comingSoon;

    public Text WatchVideoGet2xRewardText;

    public Text TapToContinueText;

    public Text getCoinText;

    public Text HintXBtn;

    public Font CHNFont;

    public Font Arial;

    private SystemLanguage _language; 

    private void Awake()
    {
        // The system language is the first choice only; later launches keep the one made with
        // LanguageBtn.
        _language = Application.systemLanguage;
        if (!PlayerPrefs.HasKey("language"))
        {
            // Only the Chinese variants map to 1; every other system language, including Unknown,
            // stores 0.
            if (_language == SystemLanguage.Chinese || _language == SystemLanguage.ChineseSimplified || _language == SystemLanguage.ChineseTraditional)
            {
                PlayerPrefs.SetInt("language", 1);
            }
            else
            {
                PlayerPrefs.SetInt("language", 0);
            }
        }
        // Awake runs before OnEnable subscribes, so this first application doesn't wait for any
        // event.
        changeLanguage();
    }

    private void OnEnable()
    {
        UIMessager.LanguageChangeEvent += changeLanguage;
    }

    private void OnDisable()
    {
        UIMessager.LanguageChangeEvent -= changeLanguage;
    }

    /// <summary>
    /// Any value other than 0 or 1 updates nothing and leaves the scene's contents. Every
    /// referenced field must be assigned, or the first assignment throws.
    /// </summary>
    private void changeLanguage()
    {
        if (PlayerPrefs.GetInt("language") == 1)
        {
            getCoinText.text = "获取金币";
            mainMenuImg.sprite = mainMenuImgCHN;
            // The loading image reuses the main menu sprite for the chosen language.
            LoadingImg.sprite = mainMenuImgCHN;
            TaptoStart.sprite = TaptoStartCHN;
            RatePnlImg.sprite = RatePnlImgCHN;
            RateBtnImg.sprite = RateBtnImgCHN;
            comingSoon.text = "敬请\n期待\n.....";
            SelectLvlText.text = "选择关卡";
            WatchVideoGet2xRewardText.text = "观看视频,获得双倍奖励";
            TapToContinueText.text = "点击继续";
            HintXBtn.text = "点击隐藏提示";
            // The leading spaces are part of the displayed text.
            quitPnlText.text = "   退出游戏?";
            quitPnlYexText.text = "是";
            quitPnlNoText.text = "否";

        }
        else if (PlayerPrefs.GetInt("language") == 0)
        {
            getCoinText.text = "Get Coins";
            mainMenuImg.sprite = mainMenuImgENG;
            LoadingImg.sprite = mainMenuImgENG;
            TaptoStart.sprite = TaptoStartENG;
            RatePnlImg.sprite = RatePnlImgENG;
            RateBtnImg.sprite = RateBtnImgENG;
            comingSoon.text = "Coming\nSoon\n.....";
            SelectLvlText.text = "Levels";
            WatchVideoGet2xRewardText.text = "Watch video to get double reward";
            TapToContinueText.text = "Tap to Continue";
            HintXBtn.text = "Tap to hide hint";
            quitPnlText.text = " QUIT THE GAME?";
            quitPnlYexText.text = "YES";
            quitPnlNoText.text = "NO";
        }

        // Checked after the language branch, so once hideHint has stored 1 the hide-hint label
        // stays blank in either language.
        if (PlayerPrefs.GetInt("taped") == 1)
        {
            HintXBtn.text = string.Empty;
        }

    }
    
}
