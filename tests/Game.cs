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
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>Loads a fresh scene; setup runs before it starts, as the host's field arguments do.</summary>
    protected void Load(Action setup = null) { Scene.Load(setup); }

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
