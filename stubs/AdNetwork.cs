// Stand-in for the ad network behind AdsManager: no ad service here. Banners and interstitials are logged;
// a rewarded video is always ready and, shown, reports itself watched to the end on the next frame.
using System;
using UnityEngine;

public static class AdNetwork
{
    public static bool bannerShown { get; private set; }

    static AdNetwork() { PlayerLoop.s_resets.Add(() => bannerShown = false); }

    public static void ShowBanner() { bannerShown = true; Debug.Log("Ad: banner shown"); }
    public static void HideBanner() { bannerShown = false; Debug.Log("Ad: banner hidden"); }
    public static void ShowInterstitial() { Debug.Log("Ad: interstitial shown"); }
    public static bool IsRewardedVideoReady() { return true; }

    public static void ShowRewardedVideo(Action onWatched)
    {
        Debug.Log("Ad: rewarded video shown");
        PlayerLoop.NextFrame(() =>
        {
            Debug.Log("Ad: rewarded video watched to the end");
            onWatched();
        });
    }
}
