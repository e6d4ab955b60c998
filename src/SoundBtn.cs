/*
 * Toggles the "SoundState" preference between 1 and 0 and shows the matching sprite on its own
 * Image. A missing preference counts as 1, so sound starts out on. The sprite is off only for 0,
 * and a click turns any value other than 1 into 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundBtn : MonoBehaviour
{
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    void Start()
    {
        ShowSoundSpriteInSoundState();
    }

    public void OnSoundBtnClick()
    {
        if (PlayerPrefs.GetInt("SoundState", 1) == 1)
        {
            PlayerPrefs.SetInt("SoundState", 0);
        }
        else
        {
            PlayerPrefs.SetInt("SoundState", 1);
        }

        ShowSoundSpriteInSoundState();
    }

    private void ShowSoundSpriteInSoundState()
    {
        if (PlayerPrefs.GetInt("SoundState", 1) == 0)
        {
            GetComponent<Image>().sprite = soundOffSprite;
        }
        else
        {
            GetComponent<Image>().sprite = soundOnSprite;
        }
    }
}
