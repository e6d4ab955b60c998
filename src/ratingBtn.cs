/*
 * Sets "rated" to 1, which stops the video-button rating prompts, then asks Advertisement to show
 * the rate-app prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ratingBtn : MonoBehaviour
{
    public ratingBtn()
    {

    }
    public void ratingBtnClicked()
    {
        PlayerPrefs.SetInt("rated", 1);
        Advertisement.Instance.ShowRateApp();
    }

}
