/*
 * A singleton, set in Awake, that handles ads: Start shows the banner and ShowInterstitial shows
 * an ad only while showAds is true. A rewarded video is shown regardless, and once it is reported
 * watched it continues the game through UIManager only if continueGame was passed.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    [HideInInspector]
    public bool showAds = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (showAds)
        {
            AdNetwork.ShowBanner();
        }
    }

    public void ShowInterstitial()
    {
        if (showAds)
        {
            AdNetwork.ShowInterstitial();
        }
    }

    public bool IsRewardedVideoAvailable()
    {
        return AdNetwork.IsRewardedVideoReady();
    }

    public void ShowRewardedVideo(bool continueGame)
    {
        AdNetwork.ShowRewardedVideo(() =>
        {
            if (continueGame)
            {
                UIManager.Instance.ContinueGame();
            }
        });
    }

    public void HideBannerAd()
    {
        AdNetwork.HideBanner();
    }
}
