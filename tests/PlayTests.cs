using System.Linq;
using System.Reflection;
using GenerationEngine;
using UnityEngine;
using Xunit;

public class PlayTests : Game
{
    [Fact]
    public void FirstPlayRunsTutorialThenStartsIntroGame()
    {
        Launch();
        Do("send UIManager PlayBtnPressed", "wait 1");
        Assert.Equal(GameManager.GameState.Tutour, GameManager.Instance.gameState);
        Assert.True(UIManager.Instance.tutorialCanvasGO2.activeSelf);
        Do("wait 2", "send Tutorial OnClick_CloseTutour", "wait 1");
        Assert.Equal(GameManager.GameState.InGame, GameManager.Instance.gameState);
        Assert.True(GenerationSystem.Instance.introPatters[0].activeSelf);
    }

    [Fact]
    public void LaterPlayStartsGameAtOnce()
    {
        PlayerPrefs.SetInt("transitToHomeAfterGameOver", 1);
        Launch();
        Do("send UIManager PlayBtnPressed", "wait 0.2");
        Assert.Equal(GameManager.GameState.InGame, GameManager.Instance.gameState);
        Assert.True(UIManager.Instance.inGameCanvasGO.activeSelf);
        Assert.Equal(1, Player.numJumps);
        Assert.False(GenerationSystem.Instance.introPatters[0].activeSelf);
        Assert.Equal(9, GenerationSystem.Instance.backgrounds.Take(2).SelectMany(b => b.subPatterns).Count(s => s.parts.Count(p => p.activeSelf) == 1));
    }

    [Fact]
    public void TapJumpsTwiceUntilGroundIsHit()
    {
        StartGame();
        Do("send GameManager TapToScreen");
        Assert.Equal(10f, Player.myRigidbody.velocity.y);
        Do("send GameManager TapToScreen");
        Assert.Equal(5f, Player.myRigidbody.velocity.y);
        Player.myRigidbody.velocity = Vector3.zero;
        Do("send GameManager TapToScreen");
        Assert.Equal(0f, Player.myRigidbody.velocity.y);
        Assert.Equal(2, Player.numJumps);
        Player.reflectionObjTr.localPosition = new Vector3(0f, 1f, 0f);
        Do("hit Character(Clone) floorCollider", "send GameManager TapToScreen");
        Assert.Equal(10f, Player.myRigidbody.velocity.y);
        Assert.Equal(Vector3.zero, Player.reflectionObjTr.localPosition);
    }

    [Fact]
    public void NoJumpOnceTheRunHasEnded()
    {
        StartGame();
        Do("hit Character(Clone) Enemy", "send GameManager TapToScreen");
        Assert.Equal(0, Player.numJumps);
    }

    [Fact]
    public void RunMovesCharacterAndTriggersGenerateLevel()
    {
        StartGame();
        float x = Player.transform.position.x;
        Do("wait 1");
        Assert.True(Player.transform.position.x < x - 10f);
        Assert.Equal(Player.cameraTargetTr.position.x, GameManager.Instance.cameraMoving.transform.position.x, 3);
        FieldInfo speedUp = typeof(GameManager).GetField("gameSpeedIncreaseEnabled", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < 26; i++)
        {
            Assert.False((bool)speedUp.GetValue(GameManager.Instance));
            Do("enter Character(Clone) GenerationTrigger", "wait 0.3");
        }
        Assert.True((bool)speedUp.GetValue(GameManager.Instance));
        Assert.Contains(GenerationSystem.Instance.backgrounds[4].subPatterns[5].parts, p => p.activeSelf);
        Assert.Contains("Analytics event levelPartStarted: background=", Log());
    }

    [Fact]
    public void DiamondCollectedHidesAndReturns()
    {
        StartGame();
        Do("enter Character(Clone) Diamond(Clone)");
        Assert.Equal(1, DiamondsManager.Instance.numTotalDiamonds);
        Assert.Equal("1", UIManager.Instance.diamondsLabel.text);
        GameObject diamond = Assert.Single(PlayerLoop.objects, go => go.name == "Diamond(Clone)" && !go.GetComponent<MeshRenderer>().enabled);
        Do("wait 2");
        Assert.False(diamond.activeSelf);
        Assert.True(diamond.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void ScorePointRaisesScore()
    {
        StartGame();
        Do("enter Character(Clone) ScorePoint", "enter ReflectionCharacter(Clone) ScorePoint");
        Assert.Equal(2, DiamondsManager.Instance.currentScore);
        Assert.Equal("2", UIManager.Instance.currentScoreLabel.text);
    }
}
