/*
 * Checks play on the board: the row-by-row layout and goal panel at level start, the tutorial
 * pages, moves that need a path, merges, combos and their scores, sevens that do not merge, the
 * growing number of new tiles, cages, the top bar, trivia slips and camera pan. Boards come from
 * levels.txt or from literal rows in the same format as LevelEndTests, and Move, Cell and WaitFor
 * drive and await each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void Level_start_lays_out_the_board_row_by_row_then_the_goal_panel_waits_a_second_for_a_tap()
    {
        ToLevel(("done_level", 2));
        Run("click " + LevelTile(3), "wait 0.6");
        Assert.Equal("Play", Application.loadedLevelName);
        // Right after loading, only the first few tiles are placed, because the board is laid out
        // over time.
        Assert.InRange(PlayController.filled_cells, 1, 3);
        WaitFor(() => GameObject.Find("Goal Panel(Clone)") != null);
        Run("wait 0.1");
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
            {
                string row = GV.level_str[3, i];
                Tile tile = TileAt(i, j);
                // Each cell must match its row: '0' is empty, 'X' is colour 7, any other digit d
                // is colour d - 1, and a '1' at index 9 + j marks a cage.
                Assert.Equal(row[j] == '0', tile == null);
                if (tile != null)
                    Assert.Equal((row[j] == 'X' ? 7 : row[j] - '1', row.Length > 8 && row[9 + j] == '1'), (tile.col_id, tile.is_locked));
            }
        Assert.Equal("Break 1 Cage", Text("Goal Panel(Clone)/Goal"));
        Assert.Equal("1", Text("Goal Panel(Clone)/Goal Unlocks"));
        Assert.Equal("None", Text("Goal Panel(Clone)/Record Score"));
        // A tap 0.6 seconds after the panel appears is dropped and play stays paused; a tap after
        // a further 0.6 seconds closes the panel.
        Run("wait 0.5", "click Goal Panel(Clone)");
        Assert.Equal(GV.STATE.paused, GV.state);
        Run("wait 0.6", "click Goal Panel(Clone)");
        Assert.Equal(GV.STATE.play, GV.state);
        Assert.Null(GameObject.Find("Goal Panel(Clone)"));
        Assert.Null(GameObject.Find("Tutorial(Clone)"));
        Run("wait 1");
        Assert.NotEmpty(Shown("Cage(Clone)"));
    }

    [Fact]
    public void Tutorial_level_moves_slide_merge_score_and_turn_the_tutorial_pages()
    {
        EnterLevel(0);
        Run("wait 0.5");
        Assert.Equal("tutorial page 1", Sprite("Tutorial(Clone)"));
        // The first tap on (7,3) starts its open animation, and the second finishes opening
        // without leaving it selected.
        Run(Cell(7, 3));
        Assert.Equal("animation", TileAt(7, 3).open_state);
        Run(Cell(7, 3));
        Assert.Equal(("opened", -1), (TileAt(7, 3).open_state, Tile.selected_i));

        // Selecting (7,3) and then tapping (6,2) moves the tile along a path and leaves a trail.
        Run(Cell(7, 3), Cell(6, 2), "wait 0.05");
        Assert.NotEmpty(Shown("Trail(Clone)"));
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Equal((1, 9), (GV.num_moves, GV.score));
        Assert.Equal(1, TileAt(6, 2).col_id);
        Assert.Null(TileAt(6, 0));
        Assert.Equal((1, 1), (TileAt(1, 5).col_id, TileAt(2, 6).col_id));
        Run("wait 2.5");
        Assert.Equal("tutorial page 2", Sprite("Tutorial(Clone)"));

        // The second move adds 36 (45 - 9) and the third adds 144, each merge raising the colour
        // by one.
        Move(6, 2, 1, 6);
        Assert.Equal((2, 45), (GV.num_moves, GV.score));
        Assert.Equal(2, TileAt(1, 6).col_id);
        Move(1, 6, 4, 3);
        Assert.Equal((3, 45 + 144), (GV.num_moves, GV.score));
        Assert.Equal(3, TileAt(4, 3).col_id);
        Assert.Equal(3, PlayController.filled_cells);
        Run("wait 2.5");
        Assert.Equal("tutorial page 4", Sprite("Tutorial(Clone)"));
        // Two taps at the bottom of the screen page through to the end and close the tutorial.
        Run("tap 0 -8", "wait 2.5", "tap 0 -8", "wait 0.5");
        Assert.Null(GameObject.Find("Tutorial(Clone)"));
    }

    [Fact]
    public void A_cell_that_no_path_reaches_leaves_the_tile_where_it_was()
    {
        // (0,0) is walled off by cages at (0,1) and (1,0). The '3' tile at (7,0), colour 2, stays
        // put, stays selected and the move is not counted.
        PlayBoard(4, "0X000000", "X0000000", "00000000", "00000000", "00000000", "00000000", "00000000", "30000000");
        Move(7, 0, 0, 0);
        Assert.Equal(2, TileAt(7, 0).col_id);
        Assert.Null(TileAt(0, 0));
        Assert.Equal((7, 0), (Tile.selected_i, Tile.selected_j));
        Assert.Equal(0, GV.num_moves);
        // A reachable cell then takes the still-selected tile and counts the move.
        Run(Cell(1, 1));
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Equal(2, TileAt(1, 1).col_id);
        Assert.Equal(1, GV.num_moves);
    }

    [Fact]
    public void A_merge_that_makes_another_is_a_combo_scored_by_chains_and_earns_a_tool()
    {
        // Moving (7,5) to (7,2) lines up three colour-1 tiles in row 7, which merge into colour 2.
        // That tile then joins the two colour-2 tiles above it at (5,2) and (6,2) and becomes
        // colour 3: a chain of two.
        PlayBoard(4, "00000000", "00000000", "00000000", "00000000", "00000000", "00300000", "00300000", "22000200");
        Run(Cell(7, 5), Cell(7, 2));
        WaitFor(() => Shown("Text Blast(Clone)").Any(l => l.EndsWith("text=\"Combo x2\"")));
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Equal(3, TileAt(7, 2).col_id);
        // The expected 198 is the expression's 1×6×6 = 36 for the first merge plus 2×9×9 = 162 for
        // the second.
        Assert.Equal(1 * 6 * 6 + 2 * 9 * 9, GV.score);
        Assert.Equal(2, GV.curr_max_combo);
        Assert.NotNull(PlayController.tools[0]);
    }

    [Fact]
    public void Sevens_never_merge()
    {
        // '7' is colour 6; three of them in a row at (6,0)–(6,2) stay apart and score nothing.
        PlayBoard(4, "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "77000000", "00007000");
        Move(7, 4, 6, 2);
        Assert.Equal(new[] { 6, 6, 6 }, new[] { TileAt(6, 0), TileAt(6, 1), TileAt(6, 2) }.Select(t => t.col_id));
        Assert.Equal(0, GV.score);
    }

    [Fact]
    public void New_tiles_grow_from_two_to_three_at_ten_moves_and_endless_from_three_to_four_at_twenty()
    {
        PlayBoard(4, "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00001000");
        Move(7, 4, 7, 5);
        // One tile plus two new ones: each move adds 2 tiles below ten moves.
        Assert.Equal(1 + 2, PlayController.filled_cells);
        GV.num_moves = 9;
        Move(7, 5, 7, 4);
        // The tenth move adds 3, so the two tiles become 6.
        Assert.Equal(3 + 3, PlayController.filled_cells);

        ToIntro();
        GV.level = 80;
        Application.LoadLevel("Play");
        Run("wait 0.1");
        Assert.Equal(GV.STATE.paused, GV.state);
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Null(GameObject.Find("Goal Panel(Clone)"));
        // Endless mode skips the goal panel and starts with 7 tiles of colours 0–3; moves add 3
        // tiles, and from the twentieth move 4.
        Tile[] tiles = PlayController.grid.Cast<GameObject>().Where(g => g != null).Select(g => g.GetComponent<Tile>()).ToArray();
        Assert.Equal(7, tiles.Length);
        Assert.All(tiles, t => Assert.InRange(t.col_id, 0, 3));
        // Moves the first tile one cell left if that cell is empty and otherwise one cell right.
        int i = tiles[0].idx_i, j = tiles[0].idx_j, to = j > 0 && TileAt(i, j - 1) == null ? j - 1 : j + 1;
        Move(i, j, i, to);
        Assert.Equal(7 + 3, PlayController.filled_cells);
        GV.num_moves = 19;
        Move(i, to, i, j);
        Assert.Equal(10 + 4, PlayController.filled_cells);
    }

    [Fact]
    public void Goal_panel_names_each_level_type_and_uses_the_singular_for_one()
    {
        ToIntro();
        string Goal(int level)
        {
            GV.level = level;
            Application.LoadLevel("Play");
            Run("wait 0.1");
            WaitFor(() => GameObject.Find("Goal Panel(Clone)") != null);
            Run("wait 0.1");
            return Text("Goal Panel(Clone)/Goal");
        }
        // Levels 0, 1, 21, 2 and 19 cover the five goal types, with the singular used for a count
        // of 1.
        Assert.Equal(new[] { "Survive 10 Moves", "Create 1 Seven", "Create 2 Sevens", "Score 300 Points", "Break 2 Cages" },
            new[] { 0, 1, 21, 2, 19 }.Select(Goal));
    }

    [Fact]
    public void A_caged_tile_ignores_taps_takes_part_in_a_merge_and_counts_an_unlock()
    {
        EnterLevel(3, ("done_level", 2));
        // A tap on the caged tile at (7,5) selects nothing, yet the winning move merges it away
        // and counts one unlock.
        Run("wait 1", Cell(7, 5));
        Assert.Equal(-1, Tile.selected_i);
        Move(7, 7, 7, 6);
        Assert.Equal(1, GV.num_unlocks);
        Assert.Null(TileAt(7, 5));
        Assert.Equal(1, TileAt(7, 6).col_id);
    }

    [Fact]
    public void Top_bar_shows_counts_against_targets_in_yellow_and_counts_the_score_up()
    {
        EnterLevel(2, ("done_level", 1));
        Run("wait 0.1");
        // Level 2 shows score and moves as count/target in yellow; sevens have no target and stay
        // white.
        Assert.Equal(("0/300", "0/20", "0", "0"), (Text("Top Bar/Score"), Text("Top Bar/Moves"), Text("Top Bar/Sevens"), Text("Top Bar/Unlocks")));
        Color yellow = new Color(1, 1, 0);
        Assert.Equal(yellow, Find<UnityEngine.UI.Text>("Top Bar/Score").color);
        Assert.Equal(yellow, Find<SpriteRenderer>("Top Bar/Move Icon").color);
        Assert.Equal(Color.white, Find<SpriteRenderer>("Top Bar/Seven Icon").color);
        Run(Cell(0, 6), Cell(0, 4));
        WaitFor(() => GV.score > 0);
        Run("wait 0.1");
        // While the score counts up, the shown value sits strictly between 0 and the final score.
        int shown = int.Parse(Text("Top Bar/Score").Split('/')[0]);
        Assert.InRange(shown, 1, GV.score - 1);
        WaitFor(() => GV.state == GV.STATE.play);
        Run("wait 1");
        Assert.Equal(GV.score + "/300", Text("Top Bar/Score"));
        Assert.Equal("1/20", Text("Top Bar/Moves"));
    }

    [Fact]
    public void Trivia_slips_show_the_level_then_take_turns_with_new_facts()
    {
        EnterLevel(1, ("done_level", 0));
        // The front slip shows the 1-based level name; the back holds part of GV.quote.
        Assert.Equal("Level 2", Text("Trivia_slip_front/Text"));
        string back = Text("Trivia_slip_back/Text");
        Assert.Contains(back, GV.quote);
        Transform front = GameObject.Find("Trivia_slip_front").transform;
        Vector3 start = front.position;
        // Once the front slip has moved right, the back comes forward to z 0.8, and the front
        // returns to its start x and y at z 0.9, now showing a fact.
        WaitFor(() => front.position.x > start.x + 1);
        Run("wait 1.7");
        Assert.Equal(0.8f, GameObject.Find("Trivia_slip_back").transform.position.z);
        Run("wait 2");
        Assert.Contains(Text("Trivia_slip_front/Text"), GV.quote);
        Assert.Equal(new Vector3(start.x, start.y, 0.9f).ToString(), front.position.ToString());
    }

    [Fact]
    public void Camera_pan_slides_the_camera_during_play_but_not_while_paused()
    {
        EnterLevel(0, ("tutorial_on", 0));
        // Pan is pressed while paused, so the camera stays at x 0; after resuming with two clicks
        // it slides to x 14.4.
        Run("key escape", "click Camera Pan", "wait 0.2");
        Assert.Equal(0f, Camera.main.transform.position.x);
        Run("click Paused Panel(Clone)/Resume", "click Paused Panel(Clone)/Resume", "wait 0.3", "click Camera Pan", "wait 0.2");
        Assert.Equal(14.4f, Camera.main.transform.position.x, 3);
    }
}
