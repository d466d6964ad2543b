/*
 * Drives the intro scene with the commands passed to Run, then checks the scene objects, the
 * sound, link and social lines in Output, the saved settings and the scene changes. Each test
 * starts from ToIntro. Waits add up, so in the title test each wait's length decides which stage
 * of the animation the following assertions see.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
    /// <summary>
    /// Counts non-overlapping matches of part as literal text; Regex.Escape stops characters such
    /// as '.' or '(' in part from acting as pattern syntax.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    [Fact]
    public void Title_hops_three_times_then_the_scene_takes_its_colours_while_the_background_animates()
    {
        ToIntro();
        // One second in, the second pinwheel stage has not begun.
        Run("wait 1");
        Assert.Null(GameObject.Find("Title/Pinwheel 0"));
        // At 2.6 seconds three hammer sounds have played and the title rests at y -1.1, but the
        // theme has not started.
        Run("wait 1.6");
        Assert.Equal(3, Count(Output, "sound: tool_hammer"));
        Assert.Equal("(0, -1.1, 0)", GameObject.Find("Title").transform.position.ToString());
        Assert.DoesNotContain("sound: main_theme", Output);

        // At 4.2 seconds the theme starts with a fourth hammer and the scene takes its colours;
        // 150f / 255f turns a 0–255 channel into Unity's 0–1 range.
        Run("wait 1.6");
        Assert.Contains("sound: main_theme", Output);
        Assert.Equal(4, Count(Output, "sound: tool_hammer"));
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), Camera.main.backgroundColor);
        Assert.Equal(new Color(0, 150f / 255f, 1), Find<SpriteRenderer>("Mask").color);
        Assert.Equal(Color.white, Find<SpriteRenderer>("Skyline").color);
        Assert.Equal(0.01f, Find<Pinwheel>("Flyer").spin_factor);
        Assert.NotNull(GameObject.Find("Title/Pinwheel 1"));
        Assert.Null(GameObject.Find("Title T"));

        string[] tiles = Shown("Intro Tile(Clone)");
        Assert.InRange(tiles.Length, 8, 12);
        // Splitting on '(' and ',' makes piece 2 the text after the second '(' (the first is in
        // "(Clone)") up to the next comma; each of these must parse to at most 8.
        Assert.All(tiles, t => Assert.True(float.Parse(t.Split('(', ',')[2]) <= 8, t));
        Assert.InRange(Shown("Stripe(Clone)").Length, 20, 40);
        string[] polygons = Shown("Polygon(Clone)");
        Assert.InRange(polygons.Length, 4, 7);
        // Polygons must not all share one sprite: the text after "sprite=" is compared across the
        // shown lines.
        Assert.True(polygons.Select(p => p.Split("sprite=")[1]).Distinct().Count() > 1);
        Assert.Equal(new Vector3(1, 1, 1).ToString(), GameObject.Find("Records").transform.localScale.ToString());
        Assert.Equal("(0, -4.2, -1)", GameObject.Find("Play").transform.position.ToString());
    }

    [Fact]
    public void Settings_panel_toggles_and_the_sound_and_tutorial_settings_last_across_starts()
    {
        ToIntro();
        // Opens the panel, turns sound and tutorial off, then waits 0.3 seconds so the presses
        // finish.
        Run("click Settings", "click Sound", "click Tutorial", "wait 0.3");
        Assert.Equal("settings button open", Sprite("Settings"));
        Assert.True(AudioListener.pause);
        Assert.Equal("sound off", Sprite("Settings/Settings Panel/Sound"));
        Assert.Equal(0, GV.tutorial_on);
        // Output keeps growing through the test, so only text after this length is checked for
        // sounds made while sound is off.
        int before = Output.Length;
        Run("click Settings", "wait 4");
        Assert.Null(GameObject.Find("Sound"));
        Assert.Equal("settings button", Sprite("Settings"));
        Assert.DoesNotContain("sound:", Output.Substring(before));

        GV.tutorial_on = 1; // as a new process would hold it before reading the prefs
        // After the restart both settings read back as 0 from the prefs.
        ToIntro();
        Assert.Equal(0, GV.sound_on);
        Assert.Equal(0, GV.tutorial_on);
        // With sound still off, opening the panel adds no sound line anywhere in Output.
        Run("wait 1", "click Settings");
        Assert.DoesNotContain("sound:", Output);
        // Turning sound back on unpauses the listener, and closing the panel then plays a click.
        Run("click Sound", "click Settings");
        Assert.False(AudioListener.pause);
        Assert.Equal(1, GV.sound_on);
        Assert.Contains("sound: click", Output);
    }

    [Fact]
    public void A_second_tap_on_a_setting_during_its_press_is_ignored()
    {
        ToIntro();
        // The first Sound tap turns sound off; the second lands during that press and is dropped,
        // so sound_on stays 0.
        Run("click Settings", "click Sound", "click Sound");
        Assert.Equal(0, GV.sound_on);
        // Once 0.3 seconds have passed, a tap toggles again, back to 1.
        Run("wait 0.3", "click Sound");
        Assert.Equal(1, GV.sound_on);
    }

    [Fact]
    public void Store_buttons_and_website_open_their_addresses()
    {
        ToIntro();
        Run("click Garnevio Store", "click Partner Store", "click Website");
        // Carriage returns are stripped so the three url lines match as one block, in click order.
        Assert.Contains("open url: http://first-developer.example\nopen url: http://second-developer.example\n"
            + "open url: http://website.example", Output.Replace("\r", ""));
    }

    [Fact]
    public void Platform_boards_open_the_service_screens()
    {
        ToIntro();
        Run("click Achievements", "click Leaderboards");
        Assert.Contains("social: achievements screen", Output);
        Assert.Contains("social: leaderboards screen", Output);
    }

    [Fact]
    public void Play_leads_to_level_select_and_records_to_the_records_screen()
    {
        ToIntro();
        // Play is clicked only after 3.5 seconds of intro; its lit sprite and click come at once,
        // while the scene change lands within 0.4 seconds.
        Run("wait 3.5", "click Play");
        Assert.Contains("sound: click", Output);
        Assert.Equal("play button lit", Sprite("Play"));
        Run("wait 0.4");
        Assert.Equal("Level", Application.loadedLevelName);

        ToIntro();
        // Records works after 1 second and leads to the "Achievement" scene.
        Run("wait 1", "click Records", "wait 0.4");
        Assert.Equal("Achievement", Application.loadedLevelName);
    }

    [Fact]
    public void Continue_enters_the_level_last_started_or_level_0()
    {
        ToIntro();
        // With fresh prefs, Continue enters level 0.
        Run("click Continue", "wait 0.6");
        Assert.Equal("Play", Application.loadedLevelName);
        Assert.Equal(0, GV.level);

        ToIntro(("done_level", 2));
        // The level overlay Mask has to be tapped away before a tile can be clicked; starting
        // level 3 this way is remembered.
        Run("wait 3.5", "click Play", "wait 1", "click Mask", "click Level Tile 3", "wait 0.6");
        Assert.Equal("Play", Application.loadedLevelName);
        Assert.Equal(3, GV.level);

        // No prefs are passed here, yet Continue still enters level 3, the level last started.
        ToIntro();
        Run("click Continue", "wait 0.6");
        Assert.Equal("Play", Application.loadedLevelName);
        Assert.Equal(3, GV.level);
    }

    [Fact]
    public void Back_key_on_the_intro_quits()
    {
        ToIntro();
        Run("key escape");
        Assert.True(Engine.QuitRequested);
    }
}
