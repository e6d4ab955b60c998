using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;


public class PauseCurLvl : MonoBehaviour
{
    public Text lvlText;
    public void changeCurLvl()
    {
        // The stored level name may hold letters; only its digits are kept, and when no digits
        // remain TryParse leaves the number at 0.
        string CurLevel = PlayerPrefs.GetString("Curlvl");
        string new_str = Regex.Replace(CurLevel, "[^0-9]+", string.Empty);
        int new_num = 0;
        int.TryParse(new_str, out new_num);
        // Language 0 selects English text; every other value selects Chinese.
        if (PlayerPrefs.GetInt("language") == 0)
        {
            lvlText.text = "Level: " + new_num.ToString();
        }
        else
        {
            lvlText.text = "关卡: " + new_num.ToString();
        }
    }
}
