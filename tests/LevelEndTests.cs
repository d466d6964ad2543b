/*
 * Checks how a level ends: win and lose detection, the timed reveal of the end panel, records
 * saved to prefs and posted to Social.Scores, achievement reports, and where Next and Menu lead.
 * Boards come from the level's own rows through EnterLevel, or from literal rows through
 * PlayBoard. In those rows each of the first eight characters is a cell ('0' empty, a digit d
 * gives colour d - 1, 'X' gives colour 7), and an optional mask after index 8 marks cages with
 * '1'. Outcome wraps PlayBoard to play a single move from a preset move count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
    [Fact]
    public void A_won_level_dances_shows_and_saves_its_records_and_next_asks_before_entering_the_next_level()
    {
        // done_level 2 opens level 3, and moving (7,7) to (7,6) wins that level's board.
        EnterLevel(3, ("done_level", 2));
        Move(7, 7, 7, 6);
        Assert.Equal(GV.STATE.win, GV.state);
        Assert.Contains("sound: win", Output);
        // The rotation is sampled right at the win; 0.1 seconds later its z angle differs, so the
        // winning tile is turning.
        Quaternion turn = PlayController.grid[7, 6].transform.rotation;
        Run("wait 0.1");
        Assert.NotEqual(turn.eulerAngles.z, PlayController.grid[7, 6].transform.rotation.eulerAngles.z);
        // The panel is absent at 2.8 seconds and present at 3.1. The score field starts blank,
        // fills half a second later, and moves, sevens and unlocks follow 1.5 seconds after that.
        Run("wait 2.7");
        Assert.Null(GameObject.Find("Gameover Panel(Clone)"));
        Run("wait 0.3");
        Assert.Equal("Well Done!", Text("Gameover Panel(Clone)/Title"));
        Assert.Equal("", Text("Gameover Panel(Clone)/Score"));
        Run("wait 0.5");
        Assert.Equal((GV.score.ToString(), GV.score.ToString(), ""),
            (Text("Gameover Panel(Clone)/Score"), Text("Gameover Panel(Clone)/Best Score"), Text("Gameover Panel(Clone)/Moves")));
        Run("wait 1.5");
        Assert.Equal(("1", "1", "0", "1"), (Text("Gameover Panel(Clone)/Moves"), Text("Gameover Panel(Clone)/Best Moves"),
            Text("Gameover Panel(Clone)/Sevens"), Text("Gameover Panel(Clone)/Unlocks")));
        Assert.Equal(4L, Social.Scores["LEADERBOARD_ID_5"]);
        Assert.Equal((long)GV.score, Social.Scores["LEADERBOARD_ID_0"]);
        Assert.Equal(1L, Social.Scores["LEADERBOARD_ID_3"]);

        // Next needs two clicks: the first only relabels the button and leaves the scene and
        // GV.level unchanged.
        Run("click Gameover Panel(Clone)/Next");
        Assert.Equal(("Next level?", "Press again to confirm"), (Text("Gameover Panel(Clone)/Next/Main Text"), Text("Gameover Panel(Clone)/Next/Sub Text")));
        Assert.Equal("Play", Application.loadedLevelName);
        Assert.Equal(3, GV.level);
        Run("click Gameover Panel(Clone)/Next", "wait 0.3");
        Assert.Equal(4, GV.level);
        // Entering the next level resets the move count.
        Assert.Equal(0, GV.num_moves);

        // Start() then reads the saved progress back: done_level 3, and 1 move and 1 unlock as
        // level 3's records.
        Start();
        Run("wait 0.1");
        Assert.Equal((3, 1, 1), (GV.done_level, GV.min_moves_lvl[3], GV.max_unlocks_lvl[3]));
        Assert.Equal(GV.max_score_lvl[3], GV.max_score);
    }

    [Fact]
    public void Next_after_winning_level_16_leads_through_the_demo_gate()
    {
        // Level 15 is the sixteenth. (0,0) and (0,1) hold colour-0 tiles with a cage on (0,0), and
        // the lone tile at (7,7) is moved next to them at (0,2).
        PlayBoard(15, "11000000 10000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000001");
        Move(7, 7, 0, 2);
        Assert.Equal(GV.STATE.win, GV.state);
        Run("wait 3.1", "click Gameover Panel(Clone)/Next", "click Gameover Panel(Clone)/Next", "wait 0.3");
        Assert.Equal("DemoLanding", Application.loadedLevelName);
    }

    [Fact]
    public void A_full_board_loses_a_survival_level_and_the_menu_leads_back_past_the_interstitial()
    {
        // Only (0,0) and (0,1) are empty. Moving the tile from (0,2) to (0,1) frees (0,2), and the
        // new tiles fill the two empty cells, so the board is full and the level is lost.
        PlayBoard(4, "005XXXXX", "XXXXXXXX", "XXXXXXXX", "XXXXXXXX", "XXXXXXXX", "XXXXXXXX", "XXXXXXXX", "XXXXXXXX");
        Move(0, 2, 0, 1);
        Assert.Equal(GV.STATE.lose, GV.state);
        Assert.Contains("sound: lose", Output);
        Run("wait 2.1");
        Assert.Equal("Game Over", Text("Gameover Panel(Clone)/Title"));
        // A loss shows no Next button and leaves done_level at -1.
        Assert.Null(GameObject.Find("Gameover Panel(Clone)/Next"));
        Assert.Equal(-1, GV.done_level);
        // Menu leads to level select, and escape from there goes back to the intro with an
        // interstitial, because a level was played.
        Run("click Gameover Panel(Clone)/Menu", "wait 0.4", "wait 0.6", "key escape", "wait 0.1");
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.Contains("ad: interstitial unexpected_platform shown", Output);
    }

    /// <summary>Plays one move on a level of its own rows (or of levels.txt) after setting the moves made.</summary>
    GV.STATE Outcome(int level, int movesBefore, int fromI, int fromJ, int toI, int toJ, params string[] rows)
    {
        // Without literal rows, the level's own eight rows are read from GV.level_str.
        PlayBoard(level, rows.Length > 0 ? rows : Enumerable.Range(0, 8).Select(r => GV.level_str[level, r]).ToArray());
        // The move count is set after the board is laid out, so the single move lands right at a
        // move limit.
        GV.num_moves = movesBefore;
        Move(fromI, fromJ, toI, toJ);
        return GV.state;
    }

    [Fact]
    public void Each_level_type_is_won_at_its_target_and_the_others_lost_when_the_moves_run_out()
    {
        // Level 4 with one tile: starting from 9 moves keeps it in play, and starting from 10 wins
        // it.
        string[] one = { "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00001000" };
        Assert.Equal(GV.STATE.play, Outcome(4, 9, 7, 4, 7, 5, one));
        Assert.Equal(GV.STATE.win, Outcome(4, 10, 7, 4, 7, 5, one));
        // On level 1's board this move creates a seven and wins; starting from 19 moves, another
        // move loses.
        Assert.Equal(GV.STATE.win, Outcome(1, 0, 1, 6, 0, 3));
        Assert.Equal(1, GV.num_sevens);
        Assert.Equal(GV.STATE.lose, Outcome(1, 19, 2, 0, 3, 0));
        // On level 2 the first move scores 225, and the next move reaches its score target and
        // wins.
        Assert.Equal(GV.STATE.play, Outcome(2, 0, 0, 6, 0, 4));
        Assert.Equal(225, GV.score);
        Move(4, 7, 6, 1);
        Assert.Equal(GV.STATE.win, GV.state);
    }

    [Fact]
    public void Endless_mode_ends_when_the_board_fills_and_shows_the_overall_bests()
    {
        ToIntro(("max_moves", 500));
        GV.level = 80;
        Application.LoadLevel("Play");
        Run("wait 0.1");
        WaitFor(() => GV.state == GV.STATE.play);
        // Each pass scans cells in row-major order and takes the first tile with an empty
        // neighbour, trying right, down, left and then up, and moves it there. Since every move
        // adds tiles, the board fills within the 60-move cap.
        for (int n = 0; n < 60 && GV.state == GV.STATE.play; n++)
        {
            (int i, int j, int ti, int tj) = Enumerable.Range(0, 64)
                .Select(c => (i: c / 8, j: c % 8))
                .Where(c => TileAt(c.i, c.j) != null)
                .SelectMany(c => new[] { (c.i, c.j, c.i, c.j + 1), (c.i, c.j, c.i + 1, c.j), (c.i, c.j, c.i, c.j - 1), (c.i, c.j, c.i - 1, c.j) })
                .First(m => m.Item3 >= 0 && m.Item3 < 8 && m.Item4 >= 0 && m.Item4 < 8 && TileAt(m.Item3, m.Item4) == null);
            Move(i, j, ti, tj);
        }
        // In endless mode a full board ends as a win with all 64 cells filled.
        Assert.Equal(GV.STATE.win, GV.state);
        Assert.Equal(64, PlayController.filled_cells);
        Run("wait 5");
        // The best-moves field shows the preset 500 because this run makes far fewer moves.
        Assert.Equal("500", Text("Gameover Panel(Clone)/Best Moves"));
    }

    [Fact]
    public void An_achievement_is_reported_once_when_its_threshold_is_first_crossed()
    {
        EnterLevel(3, ("done_level", 2));
        // The winning move takes the move count from 99 to 100, which crosses the threshold,
        // reports ACHIEVEMENT_ID_2 and posts 100 to LEADERBOARD_ID_1.
        GV.num_moves = 99;
        Move(7, 7, 7, 6);
        Run("wait 3.5");
        Assert.Contains("social: achievement ACHIEVEMENT_ID_2 100%", Output);
        Assert.Equal(100L, Social.Scores["LEADERBOARD_ID_1"]);

        EnterLevel(3);
        // Going from 149 to 150 posts the score but does not report the achievement again.
        GV.num_moves = 149;
        Move(7, 7, 7, 6);
        Run("wait 3.5");
        Assert.Contains("social: score 150 to LEADERBOARD_ID_1", Output);
        Assert.DoesNotContain("ACHIEVEMENT_ID_2", Output);
    }
}
