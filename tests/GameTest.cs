using System;
using System.IO;
using System.Linq;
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

    /// <summary>The random seed of the next start.</summary>
    protected int seed = 1;

    /// <summary>A new start from the same prefs file; what was printed before is dropped.</summary>
    protected void Start()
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

    /// <summary>From the start through the Intro's Play button, past the overlay.</summary>
    protected void ToLevel(params (string key, int value)[] saved)
    {
        ToIntro(saved);
        Run("wait 3.5", "click Play", "wait 1", "click Mask");
        Assert.Equal("Level", Application.loadedLevelName);
    }

    protected static string LevelTile(int i) => "Level Panel/Level Tile " + i;

    /// <summary>Enters a level from the level select, waits out its layout and taps the goal panel away.</summary>
    protected void EnterLevel(int level, params (string key, int value)[] saved)
    {
        ToLevel(saved);
        Run("click " + LevelTile(level));
        StartPlay();
    }

    /// <summary>Behind the demo gate: plays a level on a board of the test's own.</summary>
    protected void PlayBoard(int level, params string[] rows)
    {
        ToIntro();
        for (int i = 0; i < 8; i++)
            GV.level_str[level, i] = rows[i];
        GV.level = level;
        Application.LoadLevel("Play");
        StartPlay();
    }

    /// <summary>Waits for the goal panel and taps it away once it takes taps.</summary>
    protected static void StartPlay()
    {
        WaitFor(() => GameObject.Find("Goal Panel(Clone)") != null);
        Run("wait 1.1", "click Goal Panel(Clone)");
        Assert.Equal(GV.STATE.play, GV.state);
    }

    protected static void WaitFor(Func<bool> ready)
    {
        for (int frames = 0; frames < 1200 && !ready(); frames++)
            Engine.Frame();
        Assert.True(ready());
    }

    /// <summary>A tap on the board's cell at that row and column.</summary>
    protected static string Cell(int i, int j) => FormattableString.Invariant($"tap {-4.725f + 1.35f * j} {4.05f - 1.35f * i}");

    /// <summary>Taps a tile, then an empty cell, and waits until play goes on.</summary>
    protected static void Move(int fromI, int fromJ, int toI, int toJ)
    {
        Run(Cell(fromI, fromJ), Cell(toI, toJ));
        WaitFor(() => GV.state != GV.STATE.animating);
    }

    protected static Tile TileAt(int i, int j) => PlayController.grid[i, j] == null ? null : PlayController.grid[i, j].GetComponent<Tile>();

    /// <summary>The lines that `show` prints for the active objects at that path.</summary>
    protected static string[] Shown(string path) => Engine.Show().Split('\n').Where(l => l.StartsWith(path + " (")).ToArray();

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static string Sprite(string path) => Find<SpriteRenderer>(path).sprite.name;

    protected static string Text(string path) => Find<UnityEngine.UI.Text>(path).text;
}
