using System;
using UnityEngine;
using AdNetworks;

/// <summary>
/// The game's side of the ad networks: interstitials, the banner, the rewarded video and the rate
/// page.
/// </summary>
public class Advertisement : SingletonBehaviour<Advertisement>
{
    /// <summary>
    /// Seconds that must pass between two interstitials shown by ShowInterstitialInDuration.
    /// </summary>
    public float interstitialInterval = 60f;

    public string rateAppUrl = "market://details?id=com.example.game";

    private float lastInterstitialTime = float.NegativeInfinity;

    public void ShowChartboostInterstitial()
    {
        lastInterstitialTime = Time.unscaledTime;
        AdNetwork.ShowInterstitial();
    }

    public void ShowAdmobBar()
    {
        AdNetwork.ShowBanner();
    }

    /// <summary>
    /// Measured on the unscaled clock, as game over stops time.
    /// </summary>
    public void ShowInterstitialInDuration()
    {
        if (Time.unscaledTime - lastInterstitialTime >= interstitialInterval)
        {
            ShowChartboostInterstitial();
        }
    }

    public void ShowRateApp()
    {
        Application.OpenURL(rateAppUrl);
    }

    public bool IsRewardedVideoReady()
    {
        return AdNetwork.videoReady;
    }

    public void ShowRewardedVideo(Action onFinished)
    {
        if (IsRewardedVideoReady())
        {
            AdNetwork.ShowRewardedVideo(onFinished);
        }
    }
}
