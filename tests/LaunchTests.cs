using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : Game
{
    [Fact]
    public void LaunchLoadsSavesAndOpensFirstScreenOnceStoreAnswered()
    {
        PlayerPrefs.SetInt("numTotalDiamonds", 120);
        PlayerPrefs.SetInt("bestScore", 7);
        PlayerPrefs.SetString("SavedOpenedChars", "1|0|1");
        PlayerPrefs.SetInt("CurrentChar", 2);
        PlayerPrefs.SetInt("soundOn", 0);
        Scene.Load();
        Do("wait 1");
        Assert.False(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Do("wait 4");
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Assert.Equal("120", UIManager.Instance.numCurrDiamondsLabel.text);
        Assert.Equal(7, DiamondsManager.Instance.bestScore);
        Assert.Equal(2, CharManager.Instance.currentChar);
        Assert.True(CharManager.Instance.charOpened[2]);
        Assert.False(MusicManager.Instance.soundOn);
        Assert.True(AdsManager.Instance.showAds);
        Assert.True(AdNetwork.bannerShown);
        Assert.NotEqual(0f, GameManager.Instance.directionalLightTr.rotation.x);
        Assert.True(UIManager.Instance.unlockCharacterButton.activeSelf);
        string log = Log();
        Assert.Contains("authenticationFailedEvent", log);
        Assert.Contains("authenticationSucceededEvent", log);
    }

    [Fact]
    public void CrossPromotionInitsPreparesAndShows()
    {
        Launch();
        string log = Log();
        foreach (string callback in new[] { "onInitSuccess", "onPrepared", "onExposure", "onClosed" })
            Assert.Contains("wakka " + callback, log);
    }

    [Fact]
    public void PushPlatformCallbacksReachListenerAndDemoButtonsRun()
    {
        Launch();
        Do("send AlvaraPushPlatMannager pushInitSuccess", "send AlvaraPushPlatMannager getAwardFail no_award", "gui device init");
        string log = Log();
        Assert.Contains("push plat init success", log);
        Assert.Contains("get award fail", log);
    }

    [Fact]
    public void PlatformHelpersApplyAtLaunch()
    {
        Launch();
        ChangeImageBasedOnPlatform change = Scene.Get<ChangeImageBasedOnPlatform>();
        Assert.Same(change.m_androidSprite, change.GetComponent<Image>().sprite);
        Assert.False(Scene.Get<DisableBasedOnPlatform>().gameObject.activeSelf);
        Assert.NotNull(Scene.Get<FontCacher>().TextField);
        Assert.Same(Scene.Get<CameraManager>(), CameraManager.Instance);
        Assert.Contains("(0.0, 0.0, 0.0)", Log());
    }
}
