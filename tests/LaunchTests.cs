using UnityEngine;
using Xunit;

public class LaunchTests : Game
{
    [Fact]
    public void LaunchOpensFirstScreenOnceStoreAnswered()
    {
        PlayerPrefs.SetInt("numTotalDiamonds", 120);
        PlayerPrefs.SetInt("bestScore", 7);
        Load();
        Do("wait 1");
        Assert.False(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Do("wait 4");
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Assert.Equal("120", UIManager.Instance.numCurrDiamondsLabel.text);
        Assert.Equal(7, DiamondsManager.Instance.bestScore);
        Assert.True(AdsManager.Instance.showAds);
        Assert.True(AdNetwork.bannerShown);
        string log = Log();
        Assert.Contains("authenticationFailedEvent", log);
        Assert.Contains("authenticationSucceededEvent", log);
        Assert.True(UIManager.Instance.unlockCharacterButton.activeSelf);
    }
}
