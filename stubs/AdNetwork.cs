// Plain stand-in for the ad networks' SDKs (interstitials, banner, rewarded video): no ad is
// fetched or shown, each call prints a line, and a rewarded video reports that it finished.
using System;

namespace AdNetworks
{
    public static class AdNetwork
    {
        /// <summary>Whether a rewarded video is ready: yes unless a test says no.</summary>
        public static bool videoReady = true;

        public static void ShowInterstitial()
        {
            Console.WriteLine("Ad: interstitial");
        }

        public static void ShowBanner()
        {
            Console.WriteLine("Ad: banner");
        }

        public static void ShowRewardedVideo(Action onFinished)
        {
            Console.WriteLine("Ad: rewarded video");
            onFinished();
        }
    }
}
