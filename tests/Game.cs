// Loads the scene through the host as it starts, and drives it with the host's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Game()
    {
        Console.SetOut(log);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() { Console.SetOut(console); }

    protected static PlayerBehaviour Player { get { return CharManager.Instance.GetCurrentCharPB(); } }
    protected static GameObject Obj(string name) { return GameObject.Find(name); }

    /// <summary>Loads a fresh scene and runs its first five seconds; setup runs before it starts.</summary>
    protected void Launch(Action setup = null)
    {
        Scene.Load(setup);
        Do("wait 5");
    }

    /// <summary>A player past the first game: Play starts a game at once.</summary>
    protected void StartGame()
    {
        PlayerPrefs.SetInt("transitToHomeAfterGameOver", 1);
        Launch();
        Do("send UIManager PlayBtnPressed", "wait 1", "hit Character(Clone) floorCollider");
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    /// <summary>What the game logged since the last call.</summary>
    protected string Log()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }
}
