/*
 * Checks the level-select and records screens: tile states drawn from done_level, paging by the
 * Next and Prev buttons and by swipes, the demo gate past level 16, the endless unlock, the
 * records lists, the delayed overlay and the back key with its interstitial. ToLevel and ToIntro
 * set prefs before entering, and LevelTile names the tile objects of the current page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Reads the label of the i-th of the page's 20 tiles; paging relabels the same tiles.
    /// </summary>
    static string Title(int i) => Text(LevelTile(i) + "/Canvas/Text");

    [Fact]
    public void Level_select_shows_progress_pages_through_the_levels_and_enters_an_unlocked_one()
    {
        // done_level is zero-based: 4 marks Levels 1–5 done (indices 0–4), unlocks index 5 and
        // leaves 6–19 locked.
        ToLevel(("done_level", 4));
        Assert.Equal("Level 1", Title(0));
        Assert.Equal("Level 20", Title(19));
        string[] states = Enumerable.Range(0, 20).Select(i => Sprite(LevelTile(i) + "/State")).ToArray();
        Assert.All(states.Take(5), s => Assert.Equal("level done", s));
        Assert.Equal("level unlocked", states[5]);
        Assert.All(states.Skip(6), s => Assert.Equal("level locked", s));
        // Tile 7 is locked, so after 0.6 seconds the scene is still Level.
        Run("click " + LevelTile(7), "wait 0.6");
        Assert.Equal("Level", Application.loadedLevelName);

        Run("click Next", "wait 0.3");
        Assert.Equal("Level 21", Title(0));
        Assert.Equal("Level 40", Title(19));
        // A left swipe advances one page, so 21 goes to 41 and Next goes on to 61.
        Run("swipe left", "wait 0.3", "click Next", "wait 0.3");
        Assert.Equal("Level 61", Title(0));
        // Next on the last page stays put, so Level 80 stays on tile 19.
        Run("click Next", "wait 0.3");
        Assert.Equal("Level 80", Title(19));
        Run("click Prev", "wait 0.3");
        Assert.Equal("Level 41", Title(0));
        // From 41, a right swipe goes to 21, one Prev goes to 1, and the second Prev changes
        // nothing.
        Run("swipe right", "wait 0.3", "click Prev", "wait 0.3", "click Prev", "wait 0.3");
        Assert.Equal("Level 1", Title(0));
        Assert.Equal("(0, 0.5, 0)", GameObject.Find("Level Panel").transform.position.ToString());

        // The unlocked tile 5 still shows Level after 0.4 seconds and Play 0.2 seconds later, with
        // GV.level 5.
        Run("click " + LevelTile(5), "wait 0.4");
        Assert.Equal("Level", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("Play", Application.loadedLevelName);
        Assert.Equal(5, GV.level);
    }

    [Fact]
    public void Demo_gate_leads_past_level_16_to_the_demo_landing_whose_stores_open_and_back_key_returns()
    {
        ToLevel(("done_level", 20));
        // Tile 16 is Level 17, past the demo gate, so it leads to DemoLanding and GV.level becomes
        // 0.
        Run("click " + LevelTile(16), "wait 0.6");
        Assert.Equal("DemoLanding", Application.loadedLevelName);
        Assert.Equal(0, GV.level);
        Run("click Garnevio Store", "click Partner Store");
        Assert.Contains("open url: http://first-developer.example", Output);
        Assert.Contains("open url: http://second-developer.example", Output);
        Run("key backspace", "wait 0.1");
        Assert.Equal("Level", Application.loadedLevelName);
    }

    [Fact]
    public void Endless_stays_locked_below_level_20_done_and_then_leads_through_the_demo_gate()
    {
        // At done_level 18 Endless is locked, and clicking it only shows the reminder; at 19 it
        // opens and leads through the demo gate.
        ToLevel(("done_level", 18));
        Assert.Equal("endless locked", Sprite("Endless/State"));
        Assert.Null(GameObject.Find("Endless/Reminder"));
        Run("click Endless", "wait 0.6");
        Assert.NotNull(GameObject.Find("Endless/Reminder"));
        Assert.Equal("Level", Application.loadedLevelName);

        ToLevel(("done_level", 19));
        Assert.Equal("endless unlocked", Sprite("Endless/State"));
        Run("click Endless", "wait 0.6");
        Assert.Equal("DemoLanding", Application.loadedLevelName);
    }

    [Fact]
    public void Records_screen_lists_bests_and_achievements_and_pans_between_three_pages()
    {
        ToIntro(("max_score", 36), ("max_combo", 2), ("done_level", 4), ("achieved_0", 1), ("achieved_9", 1));
        Run("wait 1", "click Records", "wait 0.5");
        Assert.Equal("Achievement", Application.loadedLevelName);
        string leader = "Achieve Panel/Panel 0/Leader H";
        Assert.Equal("Highest Score", Text(leader + "0/Main Text"));
        // The six rows show best score 36, three "No Record" rows, max combo 2 and 5 levels done,
        // the last coming from done_level 4.
        Assert.Equal(new[] { "36", "No Record", "No Record", "No Record", "2", "5" },
            Enumerable.Range(0, 6).Select(i => Text(leader + i + "/Sub Text")));
        Assert.Equal("Stratospheric", Text("Achieve Panel/Panel 1/Achieve H0/Main Text"));
        Assert.Equal("Complete the campaign", Text("Achieve Panel/Panel 2/Achieve H4/Sub Text"));
        float Alpha(string icon) => Find<SpriteRenderer>("Achieve Panel/Panel " + icon + "/Icon").color.a;
        // Achieved entries show their icon at full alpha and the rest at 0.25; achieved_9 is the
        // one lit at Panel 2 H4.
        Assert.Equal(1f, Alpha("1/Achieve H0"));
        Assert.Equal(0.25f, Alpha("1/Achieve H1"), 3);
        Assert.Equal(0.25f, Alpha("2/Achieve H3"), 3);
        Assert.Equal(1f, Alpha("2/Achieve H4"));

        float X() => GameObject.Find("Achieve Panel").transform.position.x;
        // Pages are 12.96 units apart. Next goes to -12.96, a left swipe to -25.92, and Next on
        // the third page stays there.
        Run("click Next", "wait 0.3");
        Assert.Equal(-12.96f, X(), 3);
        Run("swipe left", "wait 0.3", "click Next", "wait 0.3");
        Assert.Equal(-25.92f, X(), 3);
        // Prev goes to -12.96, a right swipe to 0, and Prev on the first page stays at 0.
        Run("click Prev", "wait 0.3", "swipe right", "wait 0.3", "click Prev", "wait 0.3");
        Assert.Equal(0f, X(), 3);
        Run("key escape", "wait 0.1");
        Assert.Equal("Intro", Application.loadedLevelName);
    }

    [Fact]
    public void Level_overlay_ignores_taps_for_half_a_second_and_goes_with_the_next()
    {
        ToIntro();
        // The Mask tap at 0.1 seconds is dropped; the one at 0.5 seconds removes the overlay.
        Run("wait 3.5", "click Play", "wait 0.4", "click Mask", "wait 0.1");
        Assert.NotNull(GameObject.Find("Mask"));
        Run("wait 0.4", "click Mask");
        Assert.Null(GameObject.Find("Mask"));
    }

    [Fact]
    public void Back_key_on_level_select_returns_to_intro_and_shows_the_interstitial_once_a_game_was_played()
    {
        ToLevel();
        // Before any game has been played, back from level select shows no interstitial.
        Run("key escape", "wait 0.1");
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.DoesNotContain("ad: interstitial", Output);

        // Once GV.playonce is true, every back from level select shows one, so two round trips
        // give two.
        GV.playonce = true;
        Run("wait 3.5", "click Play", "wait 1", "key escape", "wait 0.1");
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.Contains("ad: interstitial unexpected_platform shown", Output);

        Run("wait 3.5", "click Play", "wait 1", "key escape", "wait 0.1");
        Assert.Equal(2, Output.Split("ad: interstitial unexpected_platform shown").Length - 1);
    }
}
