using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state: its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's game with a prefs file of its own and records what it prints.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Console.SetOut(output);
        Environment.SetEnvironmentVariable("PREFS_FILE", prefs);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.True(Engine.Errors == 0, output.ToString());
    }

    protected string Output => output.ToString();

    /// <summary>A new start from the same prefs file; what was printed before is dropped.</summary>
    protected void Start(int seed = 1)
    {
        output.GetStringBuilder().Clear();
        Session.Start(seed);
    }

    /// <summary>Saves progress as a finished game would have left it, then starts anew.</summary>
    protected void StartWith(params (string key, int value)[] saved)
    {
        Start();
        foreach ((string key, int value) in saved)
            EncryptedPlayerPrefs.SetInt(key, value);
        Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Session.Command(command);
    }

    /// <summary>From the start, past the splash to the Intro screen.</summary>
    protected void ToIntro(params (string key, int value)[] saved)
    {
        StartWith(saved);
        Run("wait 2.1", "click Splash", "wait 0.5");
        Assert.Equal("Intro", Application.loadedLevelName);
    }

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static string Sprite(string path) => Find<SpriteRenderer>(path).sprite.name;

    protected static string Text(string path) => Find<UnityEngine.UI.Text>(path).text;
}
