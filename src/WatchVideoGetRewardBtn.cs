/*
 * Plays a rewarded video and, when it finishes, raises static events so that listeners grant
 * coins. Each press first counts toward a rating prompt. If no video is ready, the button, coin
 * icon and reward text turn gray and nothing plays; a later press with a video ready turns them
 * white again. The first handler grants a fixed 200 coins. The second grants the "CoinsThisTurn"
 * preference and also raises FinishVideoEvent, which rewardPnl uses to close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoGetRewardBtn : MonoBehaviour
{
    private int rewardCoinNum = 50;

    public RatingPnl ratingPnl;

    public Image coinIconForPriceImg;
    public Text videoRewardNumTxt;

    Color grayColor = new Color32(84, 84, 84, 255);//钱已经达到最大值后显示

    int videoBtnClicked;

    //视频播放后
    public delegate void FinishVideoGetCoinDelegate(int coinsNum);
    //领取奖励时看完视频后关闭奖励面板
    public delegate void FinishVideoDelegate();

    public static event FinishVideoGetCoinDelegate FinishVideoGetCoinEvent;
    public static event FinishVideoDelegate FinishVideoEvent;

	// Use this for initialization
	void Start ()
    {
        //播放奖励数额
        if (videoRewardNumTxt != null)
        {
            videoRewardNumTxt.GetComponent<Text>().text = "+" + 200;
        }
    }

    void NoAdsSetGray()
    {
        //返回置灰状态
        GetComponent<Image>().color = grayColor;
        coinIconForPriceImg.color = grayColor;
        videoRewardNumTxt.color = grayColor;
    }

    void SetColorBackWhenGetAds()
    {
        GetComponent<Image>().color = Color.white;
        coinIconForPriceImg.color = Color.white;
        videoRewardNumTxt.color = Color.white;
    }

    /// <summary>
    /// The press count is saved in preferences, so the rating panel appears on the 3rd, 10th and
    /// 20th presses overall, and only while "rated" is still 0.
    /// </summary>
    void mayShowRating()
    {
        videoBtnClicked = PlayerPrefs.GetInt("videoBtnClicked");
        videoBtnClicked += 1;
        PlayerPrefs.SetInt("videoBtnClicked", videoBtnClicked);

        if (PlayerPrefs.GetInt("rated") == 0)
        {
            if (videoBtnClicked == 3 || videoBtnClicked == 10 || videoBtnClicked == 20)
            {
                ratingPnl.OnPanelShowing();
            }

            return;
        }
    }

    public void OnWatchVideoGetCoinBtnClick()
    {
        // The lambda holds back the grant until the ad reports that it finished.
        ShowVideo(() => FinishVideoGetCoin("200"));
    }

    void FinishVideoGetCoin(string coinsNum)
    {
        if (FinishVideoGetCoinEvent != null)
        {
            FinishVideoGetCoinEvent(int.Parse(coinsNum));
        }
    }

    public void OnWatchVideoGetCoinBtnClick2()
    {
        // CoinsThisTurn is read when the video finishes, not when the button is pressed.
        ShowVideo(() => FinishVideoGetCoin2(PlayerPrefs.GetInt("CoinsThisTurn").ToString()));
    }

    void FinishVideoGetCoin2(string coinsNum)
    {
        FinishVideoGetCoin(coinsNum);
        if (FinishVideoEvent != null)
        {
            FinishVideoEvent();
        }
    }

    void ShowVideo(Action onFinished)
    {
        mayShowRating();
        if (!Advertisement.Instance.IsRewardedVideoReady())
        {
            NoAdsSetGray();
            return;
        }
        SetColorBackWhenGetAds();
        Advertisement.Instance.ShowRewardedVideo(onFinished);
    }

}
