using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void PauseResumeRestartAndGoHome()
    {
        StartGame();
        Do("send UIManager OnClick_PauseOn");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UIManager.Instance.pausedGO.activeSelf);
        Assert.Contains("interstitial shown", Log());
        Do("send UIManager OnClick_PauseOff");
        Assert.Equal(4f, Time.timeScale);
        Do("enter Character(Clone) ScorePoint", "send UIManager OnClick_PauseOn", "send UIManager OnClick_PauseRestart", "wait 0.1");
        Assert.Equal(GameManager.GameState.InGame, GameManager.Instance.gameState);
        Assert.Equal("0", UIManager.Instance.currentScoreLabel.text);
        Do("wait 1", "send UIManager OnClick_PauseOn", "send UIManager OnClick_PauseGoHome", "wait 1");
        Assert.Equal(GameManager.GameState.ReadyToStart, GameManager.Instance.gameState);
        Assert.False(UIManager.Instance.inGameCanvasGO.activeSelf);
        Do("wait 1");
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
    }

    [Fact]
    public void TutorialFromMenuTeachesTapsAndStartsIntroGame()
    {
        PlayerPrefs.SetInt("transitToHomeAfterGameOver", 1);
        Launch();
        Do("send UIManager TutorialBtnPressed", "wait 1");
        Assert.True(Tutorial.Instance.closeBtn.activeSelf);
        Assert.True(Tutorial.Instance.startIntroGameButton.activeSelf);
        Do("enter Character(Clone) singleTap");
        Assert.Equal(1, Player.numJumps);
        Assert.Equal("singleTap", Tutorial.Instance.tapAnimator.lastTrigger);
        Do("wait 1", "enter Character(Clone) doubleTap", "wait 0.5");
        Assert.Equal(2, Player.numJumps);
        Assert.Equal("doubleTap", Tutorial.Instance.tapAnimator.lastTrigger);
        Do("send Tutorial OnClick_StartIntroGame", "wait 1");
        Assert.Equal(GameManager.GameState.InGame, GameManager.Instance.gameState);
        Assert.Null(Obj("TutorialObstacles(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("transitToHomeAfterGameOver"));
    }

    [Fact]
    public void ClosingTutorialReturnsToMenuWithoutGame()
    {
        Launch();
        Do("send UIManager TutorialBtnPressed", "wait 1", "send UIManager CloseBtnPressedNoDelay", "send Tutorial OnClick_CloseTutour", "wait 1");
        Assert.Equal(GameManager.GameState.ReadyToStart, GameManager.Instance.gameState);
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Assert.False(UIManager.Instance.tutorialCanvasGO2.activeSelf);
    }

    [Fact]
    public void TransitionGuardDropsSecondTap()
    {
        Launch();
        Do("send UIManager TutorialBtnPressed", "send UIManager TutorialBtnPressed", "wait 1");
        Assert.Single(PlayerLoop.objects, go => go.name == "TutorialObstacles(Clone)");
    }

    [Fact]
    public void InfoScreenOpensClosesAndLinks()
    {
        Launch();
        Do("send UIManager InfoBtnPressed", "wait 1");
        Assert.True(UIManager.Instance.infoCanvasGO.activeSelf);
        Assert.False(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Do("send InfoManager OnClick_Facebook", "send InfoManager OnClick_Twitter", "send UIManager CloseBtnPressed3");
        Assert.False(UIManager.Instance.infoCanvasGO.activeSelf);
        string log = Log();
        Assert.Contains("OpenURL: https://facebook.com/example ", log);
        Assert.Contains("OpenURL: https://twitter.com/example ", log);
    }

    [Fact]
    public void BackKeyClosesScreensAndTogglesPause()
    {
        Launch();
        Do("send UIManager InfoBtnPressed", "wait 1", "key Escape");
        Assert.False(UIManager.Instance.infoCanvasGO.activeSelf);
        Assert.True(UIManager.Instance.firstScreenCanvasGO.activeSelf);
        Do("wait 1", "send UIManager TutorialBtnPressed", "wait 1", "key Escape", "wait 2");
        Assert.False(UIManager.Instance.tutorialCanvasGO2.activeSelf);
        PlayerPrefs.SetInt("transitToHomeAfterGameOver", 1);
        Do("wait 1", "send UIManager PlayBtnPressed", "wait 1", "key Escape");
        Assert.Equal(0f, Time.timeScale);
        Do("key Escape");
        Assert.Equal(4f, Time.timeScale);
        Do("focus true");
        Assert.Equal(0f, Time.timeScale);
        Do("key Escape", "hit Character(Clone) Enemy", "wait 2.5", "key Escape", "wait 1.5");
        Assert.False(UIManager.Instance.continueCanvasGO.activeSelf);
        Assert.True(UIManager.Instance.chooseCharacterCanvasGO.activeSelf);
    }

    [Fact]
    public void BackKeyOnHomeAsksToExitAndYesQuits()
    {
        Launch();
        Do("key Escape");
        Assert.Contains("Are you sure you want to exit? [Yes ] [No ]", Log());
        Do("alert No");
        Assert.False(Application.hasQuit);
        CharManager.Instance.charOpened[4] = true;
        Do("key Escape", "alert Yes");
        Assert.True(Application.hasQuit);
        Assert.Equal("1|0|0|0|1|0|0|0|0|0|0|0", PlayerPrefs.GetString("SavedOpenedChars"));
    }
}
