/*
 * Drives one level-select button from saved progress. Each SelectLevelEvent reads the level's pass
 * flag and best star count from PlayerPrefs and shows the button as passed, locked or open. The
 * level id comes from the child Text at Awake, offset by 1000 to match the save keys.
 */
using UnityEngine;

using UnityEngine.UI;

public class LevelBtnLockControl : MonoBehaviour {
    public GameObject passImg;
    /// <summary>
    /// Save-key id: the button label plus 1000, so label "5" gives 1005.
    /// </summary>
    private int level;
    public GameObject star;
    public GameObject lockImg;
    public GameObject grayMask;

    public Sprite starIconBlack;
    public Sprite starIconRed;
    public Image star1;
    public Image star2;
    public Image star3;

    private void OnEnable()
    {
        UIMessager.SelectLevelEvent += resetLevelBtn;
    }
    private void OnDisable()
    {
        UIMessager.SelectLevelEvent -= resetLevelBtn;
    }

    private void Awake()
    {
        // A label that isn't a number parses to 0, which gives id 1000.
        int.TryParse(GetComponentInChildren<Text>().text, out level);
        level = level + 1000;
    }

    /// <summary>
    /// States are checked in order: passed (pass image, stars, clickable); locked when the previous
    /// id's pass flag is 0 (lock and gray mask, not clickable); otherwise open but not yet passed.
    /// Example: label "5" reads level1005Pass, then level1004Pass.
    /// </summary>
    void resetLevelBtn()
    {
        int numberStar = PlayerPrefs.GetInt("level" + level.ToString() + "Best");
        if (PlayerPrefs.GetInt("level" + level.ToString() + "Pass") == 1)
        {
            passImg.SetActive(true);
            star.SetActive(true);
            lockImg.SetActive(false);
            grayMask.SetActive(false);
            updateLevelPickStar(numberStar);
            GetComponent<Button>().interactable = true;
        }
        else
        if (PlayerPrefs.GetInt("level" + (level - 1).ToString() + "Pass") == 0)
        {
            passImg.SetActive(false);
            star.SetActive(false);
            lockImg.SetActive(true);
            grayMask.SetActive(true);
            GetComponent<Button>().interactable = false;
        }
        else
        {
            passImg.SetActive(false);
            star.SetActive(true);
            lockImg.SetActive(false);
            grayMask.SetActive(false);
            updateLevelPickStar(numberStar);
            GetComponent<Button>().interactable = true;
        }
            
    }
    /// <summary>
    /// Colours stars red up to the count and black after it; counts outside 0–3 leave the sprites
    /// as they were.
    /// </summary>
    public void updateLevelPickStar (int stars)
    {
        switch(stars)
        {
            case 0:
                star1.sprite = starIconBlack;
                star2.sprite = starIconBlack;
                star3.sprite = starIconBlack;
                break;
            case 1:
                star1.sprite = starIconRed;
                star2.sprite = starIconBlack;
                star3.sprite = starIconBlack;
                break;
            case 2:
                star1.sprite = starIconRed;
                star2.sprite = starIconRed;
                star3.sprite = starIconBlack;
                break;
            case 3:
                star1.sprite = starIconRed;
                star2.sprite = starIconRed;
                star3.sprite = starIconRed;
                break;
        }
    }
}
