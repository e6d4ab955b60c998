/*
 * On each StartGameEvent, tints this button if its level is passed and makes it clickable only
 * when the previous level is passed. The label number is used directly as the key id, with no 1000
 * offset.
 */
using UnityEngine;

using UnityEngine.UI;

public class levelPicBtnClickCtrl : MonoBehaviour {


    private int level;

    private void OnEnable()
    {
        UIMessager.StartGameEvent += resetLevelBtn;
    }
    private void OnDisable()
    {
        UIMessager.StartGameEvent -= resetLevelBtn;
    }

    private void Awake()
    {
        int.TryParse(GetComponentInChildren<Text>().text, out level);
        
    }

    void resetLevelBtn()
    {
        if (PlayerPrefs.GetInt("level" + level.ToString() + "Pass") == 1)
        {
            // The colour is RGB 228,123,91 out of 255; nothing here restores the original colour.
            GetComponent<Image>().color = new Color(228.0f / 255.0f, 123.0f / 255.0f, 91.0f / 255.0f);
        }

        // Example: label "3" reads level2Pass; a missing key reads as 0, which disables the
        // button.
        if (PlayerPrefs.GetInt("level" + (level - 1).ToString() + "Pass") == 0 )
        {
            GetComponent<Button>().interactable = false;
        }
        else
        {
            GetComponent<Button>().interactable = true;
        }
    }

    
}
