/*
 * Clears the hint image to emptySprite and saves "taped" as 1, which makes languageChange blank
 * the hide-hint label.
 */
using UnityEngine;

using UnityEngine.UI;

public class hideHint : MonoBehaviour {
    public RawImage hintImg;
    public Texture emptySprite;

    public void hideHintBtn()
    {
        PlayerPrefs.SetInt("taped", 1);
        hintImg.texture = emptySprite;
    }
    
}
