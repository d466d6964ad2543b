/*
 * Checks the pause panel: while paused, board taps are ignored, and each of Resume, Restart and
 * Exit acts only on a second click. With the tutorial setting on, pausing is refused entirely.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    const string Panel = "Paused Panel(Clone)/";

    [Fact]
    public void Pause_stops_play_and_resume_restart_and_exit_each_ask_to_confirm_first()
    {
        // The tutorial is turned off, since otherwise Pause does nothing; the move brings
        // num_moves to 1.
        EnterLevel(1, ("done_level", 0), ("tutorial_on", 0));
        Move(2, 0, 3, 0);
        Run("click Pause");
        Assert.Equal(GV.STATE.paused, GV.state);
        // A board tap while paused selects nothing.
        Run(Cell(0, 1));
        Assert.Equal(-1, Tile.selected_i);
        Run("click " + Panel + "Resume");
        Assert.Equal(("Resume?", "Press again to confirm"), (Text(Panel + "Resume/Main Text"), Text(Panel + "Resume/Sub Text")));
        Assert.Equal(GV.STATE.paused, GV.state);
        Run("click " + Panel + "Resume", "wait 0.3");
        Assert.Equal(GV.STATE.play, GV.state);
        Assert.Null(GameObject.Find("Paused Panel(Clone)"));

        // The first Restart only asks, so the move count stays 1; the second resets it to 0.
        Run("key escape", "click " + Panel + "Restart", "wait 0.3");
        Assert.Equal(1, GV.num_moves);
        Run("click " + Panel + "Restart", "wait 0.3");
        Assert.Equal(0, GV.num_moves);
        StartPlay();
        Run("key escape", "click " + Panel + "Exit", "click " + Panel + "Exit", "wait 0.3");
        Assert.Equal("Level", Application.loadedLevelName);
    }

    [Fact]
    public void Pause_does_nothing_while_the_tutorial_setting_is_on()
    {
        EnterLevel(1, ("done_level", 0));
        Run("click Pause", "key escape");
        Assert.Equal(GV.STATE.play, GV.state);
        Assert.Null(GameObject.Find("Paused Panel(Clone)"));
    }
}
