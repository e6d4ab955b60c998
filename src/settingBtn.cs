/*
 * Each settings click shows or hides the sound and language buttons together. The flag starts
 * false, so the first click shows both buttons whatever their current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingBtn : MonoBehaviour
{
    private bool soundBtnFlag;
    public Button soundBtn;
    public Button languageBtn;

	public void onSettingClick()
    {
        if(soundBtnFlag)
        {
            languageBtn.gameObject.SetActive(false);
            soundBtn.gameObject.SetActive(false);
            soundBtnFlag = false;
        }
        else
        {
            languageBtn.gameObject.SetActive(true);
            soundBtn.gameObject.SetActive(true);
            soundBtnFlag = true;
        }
    }
}
