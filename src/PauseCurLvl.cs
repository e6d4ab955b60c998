/*
 * Shows the current level number from the "Curlvl" preference, stripping non-digit characters
 * first, so "lvl12" shows 12 and a value with no digits shows 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;


public class PauseCurLvl : MonoBehaviour
{
    public Text lvlText;
    public void changeCurLvl()
    {
        string CurLevel = PlayerPrefs.GetString("Curlvl");
        string levelDigits = Regex.Replace(CurLevel, "[^0-9]+", string.Empty);
        int levelNumber = 0;
        int.TryParse(levelDigits, out levelNumber);
        // Language 0 gets the English label; any other value gets the Chinese one.
        if (PlayerPrefs.GetInt("language") == 0)
        {
            lvlText.text = "Level: " + levelNumber.ToString();
        }
        else
        {
            lvlText.text = "关卡: " + levelNumber.ToString();
        }
    }
}
