using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : Game
{
    [Fact]
    public void FirstGameOverReturnsHome()
    {
        Launch();
        Do("send UIManager PlayBtnPressed", "wait 3", "send Tutorial OnClick_CloseTutour", "wait 2");
        Do("enter Character(Clone) ScorePoint", "hit Character(Clone) Enemy", "wait 6");
        Assert.Equal(1, PlayerPrefs.GetInt("transitToHomeAfterGameOver"));
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Assert.False(UIManager.Instance.continueCanvasGO.activeSelf);
        Assert.Equal(0, DiamondsManager.Instance.bestScore);
    }

    [Fact]
    public void LaterGameOverOffersContinueOnceThenGameOverScreen()
    {
        StartGame();
        Do("enter Character(Clone) ScorePoint", "hit Character(Clone) Enemy", "wait 2.5");
        Assert.True(UIManager.Instance.continueCanvasGO.activeSelf);
        Do("send UIManager DontRespawnBtnPressed", "wait 1.5");
        Assert.True(UIManager.Instance.chooseCharacterCanvasGO.activeSelf);
        Assert.Equal("1", UIManager.Instance.scorelabel.text);
        Assert.Equal("1", UIManager.Instance.bestlabel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        Assert.NotNull(ShareManager.Instance.screenshotGUIImage.texture);
        Assert.Contains("Leaderboard 'best_score': score 1 submitted", Log());
        Do("wait 1.5");
        ChooseCharBtnManager b = ChooseCharBtnManager.Instance;
        Assert.True(b.replayBtnGO.activeSelf || b.giftBtnGO.activeSelf || b.watchVideoBtnGO.activeSelf);
    }

    [Fact]
    public void ContinueRespawnsAndHiddenEnemiesReturn()
    {
        StartGame();
        Do("wait 2", "hit Character(Clone) Enemy", "wait 2.5", "send UIManager RespawnBtnPressed", "wait 0.1");
        Collider[] hidden = PlayerLoop.objects.Where(go => go.tag == "Enemy" && go.activeInHierarchy)
            .Select(go => go.GetComponent<Collider>()).Where(c => !c.enabled).ToArray();
        Assert.NotEmpty(hidden);
        Do("wait 1", "hit Character(Clone) floorCollider");
        Assert.True(UIManager.Instance.pausedAfterContinueGO.activeSelf);
        Do("send UIManager PauseAfterContinueBtnPressed", "wait 0.1");
        Assert.Equal(GameManager.GameState.InGame, GameManager.Instance.gameState);
        Assert.True(Player.invinciple);
        Assert.True(Player.moving.enabled);
        Do("wait 2");
        Assert.False(Player.invinciple);
        Do("wait 1");
        foreach (Collider c in hidden)
        {
            Assert.True(c.enabled);
            Assert.True(c.transform.GetChild(0).GetComponent<Collider>().enabled);
        }
    }

    /// <summary>Dies, continues after the video, and dies again once invincibility is over.</summary>
    void DieContinueAndDieAgain()
    {
        Do("hit Character(Clone) Enemy", "wait 2.5", "send UIManager RespawnBtnPressed", "wait 1.2");
        Do("hit Character(Clone) floorCollider", "send UIManager PauseAfterContinueBtnPressed", "wait 2.5");
        Do("hit Character(Clone) Enemy", "wait 3");
    }

    [Fact]
    public void SecondDeathInOneRunGoesStraightToGameOver()
    {
        StartGame();
        DieContinueAndDieAgain();
        Assert.False(UIManager.Instance.continueCanvasGO.activeSelf);
        Assert.True(UIManager.Instance.chooseCharacterCanvasGO.activeSelf);
    }

    [Fact]
    public void BestScoreSavedOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("bestScore", 2);
        StartGame();
        Do("enter Character(Clone) ScorePoint", "hit Character(Clone) Enemy", "wait 2.5", "send UIManager DontRespawnBtnPressed", "wait 1.5");
        Assert.Equal(2, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal("1", UIManager.Instance.scorelabel.text);
        Assert.DoesNotContain("submitted", Log());
    }

    [Fact]
    public void GameOverRewardsGiveTwentyDiamonds()
    {
        StartGame();
        Do("send ChooseCharBtnManager GiftBtnPressed");
        Assert.True(ChooseCharBtnManager.Instance.coindsBtnGO.activeSelf);
        Do("send ChooseCharBtnManager CoinsBtnPressed");
        Assert.Equal(20, DiamondsManager.Instance.numTotalDiamonds);
        Assert.Equal(20, PlayerPrefs.GetInt("numTotalDiamonds"));
        Do("send ChooseCharBtnManager WatchVideoBtnPressed", "wait 0.1");
        Assert.Equal(40, DiamondsManager.Instance.numTotalDiamonds);
        Assert.Contains("rewarded video watched", Log());
    }

    [Fact]
    public void ReplayGoesHomeFromGameOver()
    {
        StartGame();
        Do("hit Character(Clone) Enemy", "wait 2.5", "send UIManager DontRespawnBtnPressed", "wait 1.5");
        Do("send UIManager ReplayBtnPressed", "wait 1.5");
        Assert.False(UIManager.Instance.chooseCharacterCanvasGO.activeSelf);
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Assert.Equal(0f, Player.transform.position.x);
    }

    [Fact]
    public void EveryThirdGameOverShowsInterstitial()
    {
        StartGame();
        string shown = "";
        for (int i = 0; i < 4; i++)
        {
            DieContinueAndDieAgain();
            shown += Log().Contains("interstitial shown") ? "ad " : "- ";
            Do("send UIManager ReplayBtnPressed", "wait 2", "send UIManager PlayBtnPressed", "wait 1");
        }
        Assert.Equal("ad - - ad ", shown);
    }

    [Fact]
    public void ShareSavesScreenshotWithLocalizedScore()
    {
        StartGame();
        Do("enter Character(Clone) ScorePoint", "enter Character(Clone) ScorePoint", "enter Character(Clone) ScorePoint");
        Do("hit Character(Clone) Enemy", "wait 2.5", "send UIManager DontRespawnBtnPressed", "wait 1.5");
        string path = Path.Combine(Application.persistentDataPath, "screenshot.png");
        File.Delete(path);
        Do("send ShareManager ShareButtonPressed");
        Assert.True(new Texture2D(1, 1, TextureFormat.RGB24, false).LoadImage(File.ReadAllBytes(path)));
        Assert.Contains("Share: \"I scored 3 points in #reflection\" with " + path + " (file exists)", Log());
    }
}
