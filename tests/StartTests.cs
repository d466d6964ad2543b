/*
 * Start-up tests run the game through the GameTest helpers: Start or StartWith, then text commands
 * passed to Run. Each test then reads static state on GV, the camera, the signed-in user and the
 * logged Output. The tests cover the loaded level tables and defaults, sign-in, ads and the
 * Splash-to-Intro change, saved values read back on a later start, and the format of every level
 * row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void Start_loads_the_data_signs_in_requests_ads_and_the_splash_leads_to_intro()
    {
        Start();
        Run("wait 0.2");
        Assert.Equal(80, GV.level_str.GetLength(0));
        Assert.Equal("11000000", GV.level_str[0, 6]);
        Assert.Equal(10, GV.level_tgt[0, 0]);
        Assert.Equal(12, GV.quote.Count);
        Assert.Equal(-1, GV.done_level);
        Assert.All(GV.max_score_lvl, v => Assert.Equal(0, v));
        Assert.All(GV.min_moves_lvl, v => Assert.Equal(999999, v));
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("ad: banner unexpected_platform shown", Output);
        Assert.Contains("HandleInterstitialLoaded event received.", Output);
        Assert.Equal(9.6f, Camera.main.orthographicSize, 3);

        // A click 0.2 s after start still leaves Splash showing, while a second click about 2.2 s
        // in loads Intro, and the GV object survives the scene change.
        Run("click Splash", "wait 1");
        Assert.Equal("Splash", Application.loadedLevelName);
        Run("wait 1", "click Splash", "wait 0.5");
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("GV"));
    }

    [Fact]
    public void Saved_values_are_read_back_by_a_new_start()
    {
        // StartWith seeds the stored values before start, so sound_on 0 must come back paused.
        StartWith(("sound_on", 0), ("max_score", 1234), ("done_level", 6));
        Run("wait 0.2");
        Assert.Equal(0, GV.sound_on);
        Assert.True(AudioListener.pause);
        Assert.Equal(1234, GV.max_score);
        Assert.Equal(6, GV.done_level);
    }

    [Fact]
    public void Every_level_has_eight_rows_of_eight_cells_and_cage_levels_enough_cages()
    {
        Start();
        Run("wait 0.2");
        for (int level = 0; level < 80; level++)
        {
            string[] rows = Enumerable.Range(0, 8).Select(r => GV.level_str[level, r]).ToArray();
            // Each row is eight cells of 0 to 7 or X, optionally followed by a space and eight 0/1
            // cage flags, for example "00000202 00000001".
            Assert.All(rows, row => Assert.Matches("^[0-7X]{8}( [01]{8})?$", row));
            // Levels 3, 7, 11 and so on are cage levels: Skip(9) passes the eight cells and the
            // space, so the count covers cage flags only, summed over all rows.
            if (level % 4 == 3)
                Assert.True(rows.Sum(r => r.Skip(9).Count(c => c == '1')) >= GV.level_tgt[level, 1], "level " + level);
        }
    }
}
