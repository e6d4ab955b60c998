/*
 * Each frame, sets the label to a language-dependent prefix plus the int stored under the key
 * named by the "Curlvl" preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreTxt : MonoBehaviour
{

    private void Update()
    {
        string bestTXT = string.Empty;
        if (PlayerPrefs.GetInt("language") == 0)
        { bestTXT = "Best    "; }
        else if (PlayerPrefs.GetInt("language") == 1)
        { bestTXT = "最佳    "; }
        // Shows -1 when that key has no value; a language other than 0 or 1 leaves the prefix
        // empty.
        GetComponent<Text>().text = bestTXT + PlayerPrefs.GetInt(PlayerPrefs.GetString("Curlvl"), -1).ToString();
    }
}
