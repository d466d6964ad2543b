/*
 * Tool tests load ToolBoard with PlayBoard, make merges by tapping cells, and watch the
 * PlayController.tools slot array. Slot turns a slot index into a screen tap. EarnTool does one
 * merge and waits until that slot's tool has unwrapped. The tests cover earning and unwrapping
 * tools, the tool that arrives when every slot is full, selecting and using each tool_id, which
 * tools each level offers, and the fourth slot opened by the twentieth move.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
    /// <summary>Four groups that each merge four when their loose tile comes: 1s at (1,1) from (3,3),
    /// 2s at (1,6) from (3,4), 3s at (6,1) from (4,3), 5s at (6,4) from (4,4); and tiles to use tools
    /// on, with a caged 2 at (5,7), a block at (7,6) and an empty cell at (7,7) that no path reaches.</summary>
    static readonly string[] ToolBoard =
    {
        "01000020", "10100202", "00000000", "00012000", "00035471", "00000202 00000001", "3035050X", "030050X0",
    };

    /// <summary>
    /// Slots are 1.35 apart from x = -4.725, so slot 3 sits at -0.675, and the invariant culture
    /// keeps the decimal point a dot in any locale.
    /// </summary>
    static string Slot(int s) => FormattableString.Invariant($"tap {-4.725f + 1.35f * s} -6.75");

    static Tool ToolIn(int slot) => PlayController.tools[slot].GetComponent<Tool>();

    static void EarnTool(int fromI, int fromJ, int toI, int toJ, int slot)
    {
        Move(fromI, fromJ, toI, toJ);
        // A wrapped tool appears in the slot first, so the wait is on the sprite name; the extra
        // half second lets the unwrap finish.
        WaitFor(() => PlayController.tools[slot] != null && PlayController.tools[slot].GetComponent<SpriteRenderer>().sprite.name != "tool wrapped");
        Run("wait 0.5");
    }

    [Fact]
    public void Merges_of_four_earn_tools_that_unwrap_in_the_open_slots_and_one_more_is_thrown_away()
    {
        PlayBoard(4, ToolBoard);
        Run(Cell(3, 3), Cell(1, 1));
        // The new tool carries a Pinwheel 0 child while wrapped, and that child is gone once the
        // firework shows.
        WaitFor(() => PlayController.tools[0] != null);
        GameObject first = PlayController.tools[0];
        Assert.NotNull(first.transform.Find("Pinwheel 0"));
        WaitFor(() => Shown("Firework(Clone)").Length > 0);
        Assert.Null(first.transform.Find("Pinwheel 0"));
        Assert.Contains("sound: unwrap", Output);
        WaitFor(() => GV.state == GV.STATE.play);
        EarnTool(3, 4, 1, 6, 1);
        EarnTool(4, 3, 6, 1, 2);
        // This is Slot(0)'s x of -4.725, printed to two decimals.
        Assert.Equal("(-4.72, -6.75, -1)", first.transform.position.ToString());
        // At level 4 all three earned tools show the remove sprite with tool_id 0.
        Assert.All(Enumerable.Range(0, 3), s => Assert.Equal(("tool remove", 0), (ToolIn(s).GetComponent<SpriteRenderer>().sprite.name, ToolIn(s).tool_id)));

        // With all three slots full, a fourth tool appears and then disappears within three
        // seconds, leaving slot 0 unchanged and slot 3 still holding its lock.
        Run(Cell(4, 4), Cell(6, 4));
        WaitFor(() => Shown("Tool(Clone)").Length == 4);
        Run("wait 3");
        Assert.Equal(3, Shown("Tool(Clone)").Length);
        Assert.Same(first, PlayController.tools[0]);
        Assert.NotNull(PlayController.tools[3].GetComponent<ToolLock>());
    }

    [Fact]
    public void Tools_select_and_jump_add_one_subtract_one_and_remove_refusing_what_they_cannot_do()
    {
        seed = 2; // no new tile drops into (7,7) before the jump
        PlayBoard(4, ToolBoard);
        EarnTool(3, 3, 1, 1, 0);
        Run(Slot(0));
        Assert.Equal("Tap a tile knock it out. The tile cannot be caged.", Text("Tooltip/Text"));
        // A selected tool pulses, so its scale differs a tenth of a second later.
        Vector3 scale = PlayController.tools[0].transform.localScale;
        Run("wait 0.1");
        Assert.NotEqual(scale.ToString(), PlayController.tools[0].transform.localScale.ToString());
        // Tapping the selected slot again deselects it and clears the tooltip.
        Run(Slot(0));
        Assert.Equal(("", -1), (Text("Tooltip/Text"), PlayController.selected_tool_slot));

        // tool_id 3 is the jump: the 1 at (4,7) moves to the empty (7,7), where its col_id reads
        // 0, one below its board digit.
        ToolIn(0).tool_id = 3;
        Run(Slot(0), Cell(4, 7), Cell(7, 7));
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Equal(0, TileAt(7, 7).col_id);
        Assert.Null(TileAt(4, 7));
        Assert.Null(PlayController.tools[0]);

        EarnTool(3, 4, 1, 6, 0);
        EarnTool(4, 3, 6, 1, 1);
        ToolIn(0).tool_id = 1;
        ToolIn(1).tool_id = 2;
        Run(Slot(0), Slot(1));
        Assert.Equal((1, 2), (PlayController.selected_tool_slot, PlayController.selected_tool_id));
        Assert.Equal("Tap a tile to -1 from it. The tile cannot be 1.", Text("Tooltip/Text"));
        // Subtract-one refuses the 1 at (7,7), the caged 2 at (5,7) and the block at (7,6), which
        // reads 7; none of these taps spends the tool.
        Run(Cell(7, 7), Cell(5, 7), Cell(7, 6), "wait 1");
        Assert.Equal((0, true, 7), (TileAt(7, 7).col_id, TileAt(5, 7).is_locked, TileAt(7, 6).col_id));
        int moves = GV.num_moves;
        // The 4 at (4,5) starts at col_id 3 and drops to 2, and the use counts as a move.
        Run(Cell(4, 5));
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Equal((2, moves + 1), (TileAt(4, 5).col_id, GV.num_moves));
        Assert.Null(PlayController.tools[1]);

        // Add-one refuses the 7 at (4,6) but raises the 2 at (5,5) from col_id 1 to 2.
        Run(Slot(0), Cell(4, 6), "wait 1");
        Assert.Equal(6, TileAt(4, 6).col_id);
        Run(Cell(5, 5));
        WaitFor(() => GV.state == GV.STATE.play);
        Assert.Equal(2, TileAt(5, 5).col_id);
        Assert.Null(PlayController.tools[0]);

        // A freshly earned tool at level 4 is a remove, which empties (4,6) and costs a move.
        EarnTool(4, 4, 6, 4, 0);
        moves = GV.num_moves;
        Run(Slot(0), Cell(4, 6), "wait 1");
        Assert.Null(TileAt(4, 6));
        Assert.Equal(moves + 1, GV.num_moves);
        Assert.Null(PlayController.tools[0]);
    }

    [Fact]
    public void Tools_offer_only_remove_below_level_5_and_jump_too_from_level_15()
    {
        seed = 2; // the three tools drawn include a jump
        PlayBoard(16, ToolBoard);
        EarnTool(3, 3, 1, 1, 0);
        EarnTool(3, 4, 1, 6, 1);
        EarnTool(4, 3, 6, 1, 2);
        // At level 16, at least one of the three drawn tools is a jump.
        Assert.Contains(3, Enumerable.Range(0, 3).Select(s => ToolIn(s).tool_id));
    }

    [Fact]
    public void The_twentieth_move_opens_a_fourth_slot_whose_lock_flies_off()
    {
        // The board holds a single tile, so moving it to (7,5) merges nothing, and with num_moves
        // at 19 that move is the twentieth.
        PlayBoard(8, "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000", "00001000");
        GV.num_moves = 19;
        Run(Cell(7, 4), Cell(7, 5), "wait 0.1");
        Assert.Equal(4, PlayController.num_tools);
        Assert.Null(PlayController.tools[3]);
        Assert.Contains(Shown("Lock(Clone)"), l => l.EndsWith("sprite=unlock"));
        Run("wait 3");
        Assert.Equal(4, Shown("Lock(Clone)").Length);
    }
}
