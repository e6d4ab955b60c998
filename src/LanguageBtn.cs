/*
 * Toggles the stored language between 0, labelled "ENG", and 1, labelled "中", then notifies
 * UIMessager.
 */
using UnityEngine;

using UnityEngine.UI;

public class LanguageBtn : MonoBehaviour {

    public Text text;

    private void Awake()
    {
        // A missing key reads as 0, which gives "ENG".
        if (PlayerPrefs.GetInt("language") == 0)
        { text.text = "ENG"; }
        else if (PlayerPrefs.GetInt("language") == 1)
        { text.text = "中"; }
    }

    public void languageBtnClick()
    {
        // A stored value other than 0 or 1 changes nothing here, but the notification is still
        // sent.
        if (PlayerPrefs.GetInt("language") == 0)
        {
            text.text = "中";
            PlayerPrefs.SetInt("language", 1);
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            text.text = "ENG";
            PlayerPrefs.SetInt("language", 0);
        }
        UIMessager.Instance.OnMainMenuPnlLanguageBtnClick();

    }
}
