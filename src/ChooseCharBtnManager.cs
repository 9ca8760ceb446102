/*
 * Controls the buttons shown after a round. ShowAnyBtn hides everything and, after five seconds,
 * reveals one randomly chosen option: replay, a gift, or a rewarded video. The gift and video
 * paths end in CoinsBtnPressed, which grants 20 diamonds and shows replay. anyButtonShow blocks
 * repeated scheduling until ResetAnyBtnFlag clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseCharBtnManager : MonoBehaviour
{
    public static ChooseCharBtnManager Instance;

    public GameObject openCharBtnGO;
    public GameObject replayBtnGO;
    public GameObject giftBtnGO;
    public GameObject coindsBtnGO;
    public GameObject watchVideoBtnGO;
    public GameObject smallReplayBtnGO;
    /// <summary>
    /// Stays true after the first ShowAnyBtn, so later calls do nothing until ResetAnyBtnFlag is
    /// called.
    /// </summary>
    private bool anyButtonShow;

    /// <summary>
    /// These three values are cumulative thresholds over 0–99, not independent chances.
    /// </summary>
    public int rndReplayChance = 34;
    public int rndGiftChance = 33;
    public int rndWatchVideoChance = 33;

    void Awake()
    {
        Instance = this;
    }

    public void OpenNewCharacterShowBtn()
    {
        HideAllButtons();
        CharManager.Instance.SetCharAvatar();
        openCharBtnGO.SetActive(true);
        openCharBtnGO.GetComponent<Animator>().SetTrigger("start");
    }

    public void HideUnlockBtn()
    {
        openCharBtnGO.SetActive(false);
    }

    public void ShowReplayBtn()
    {
        HideAllButtons();
        replayBtnGO.SetActive(true);
    }

    public void HideAllButtons()
    {
        if (openCharBtnGO != null)
        {
            openCharBtnGO.SetActive(false);
        }
        replayBtnGO.SetActive(false);
        giftBtnGO.SetActive(false);
        coindsBtnGO.SetActive(false);
        watchVideoBtnGO.SetActive(false);
        smallReplayBtnGO.SetActive(false);
    }

    public void ShowAnyBtn()
    {
        if (!anyButtonShow)
        {
            anyButtonShow = true;
            HideAllButtons();
            // Invoke uses the method name as a string, so ShowAnyBtnDelay must keep that exact
            // name.
            Invoke("ShowAnyBtnDelay", 5);
        }
    }

    public void ResetAnyBtnFlag()
    {
        anyButtonShow = false;
    }

    void ShowAnyBtnDelay()
    {
        HideAllButtons();
        // Random.Range with ints excludes 100, so the result is 0–99. With the defaults, 0–34
        // gives replay (35 values), 35–67 gives the gift (33 values) and 68–99 gives the video (32
        // values).
        int rndBtn = Random.Range(0, 100);
        if (rndBtn >= 0 && rndBtn <= rndReplayChance)
        {
            SoundManager.Instance.PlaySound(SoundManager.Sounds.ReplayBtnAppear);
            replayBtnGO.SetActive(true);
        }
        else if (rndBtn > rndReplayChance && rndBtn <= rndReplayChance + rndGiftChance)
        {
            giftBtnGO.SetActive(true);
            smallReplayBtnGO.SetActive(true);
            SoundManager.Instance.PlaySound(SoundManager.Sounds.GiftBtnAppear);
        }
        else if (rndBtn > rndReplayChance + rndGiftChance && rndBtn <= 100)
        {
            // When no rewarded video is ready, the video slot falls back to the replay button.
            if (AdsManager.Instance.IsRewardedVideoAvailable())
            {
                SoundManager.Instance.PlaySound(SoundManager.Sounds.VideoBtnAppear);
                watchVideoBtnGO.SetActive(true);
                smallReplayBtnGO.SetActive(true);
            }
            else
            {
                SoundManager.Instance.PlaySound(SoundManager.Sounds.ReplayBtnAppear);
                replayBtnGO.SetActive(true);
            }

        }
    }

    /// <summary>
    /// The gift opens into the coins button, which pays out when pressed.
    /// </summary>
    public void GiftBtnPressed()
    {
        giftBtnGO.SetActive(false);
        coindsBtnGO.SetActive(true);
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Click);
    }

    public void CoinsBtnPressed()
    {
        coindsBtnGO.SetActive(false);
        replayBtnGO.SetActive(true);
        smallReplayBtnGO.SetActive(false);
        DiamondsManager.Instance.AddDiamond(20, false);
        UIManager.Instance.PlayGiftLabelAnimation();
        SoundManager.Instance.PlaySound(SoundManager.Sounds.Coin);
        UIManager.Instance.UpdateFirstScreenDiamonds();
        ButtonsAnimations.Instance.PlayTotalDiamondsChangedAnim();
    }

    /// <summary>
    /// The reward is granted right after the video is requested. CoinsBtnPressed then hides the
    /// coins button that was just shown.
    /// </summary>
    public void WatchVideoBtnPressed()
    {
        watchVideoBtnGO.SetActive(false);
        coindsBtnGO.SetActive(true);
        AdsManager.Instance.ShowRewardedVideo(false);
        CoinsBtnPressed();
    }
    public void HideButtons()
    {
        openCharBtnGO.SetActive(false);
        replayBtnGO.SetActive(false);
        giftBtnGO.SetActive(false);
        coindsBtnGO.SetActive(false);
        watchVideoBtnGO.SetActive(false);
        smallReplayBtnGO.SetActive(false);
    }
}
