// The example's "Play" scene, built in code: the play controller with every prefab that it and its
// parts instantiate, the top bar, the tooltip, the trivia slips, the pause button and the camera pan.
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Builds the play scene. It first makes every prefab template that the play controller or its
/// parts copy, then makes the controller with those templates and the panels in its fields. The
/// helpers below each build one panel or bar, wire its script, and return the root so it can be
/// assigned to a field. Templates that refer to each other are created in order: the firework
/// before the tool and game-over panel, the cage before the tiles, and the tutorial before the goal
/// panel.
/// </summary>
static class PlayScene
{
    public static void Build()
    {
        Camera();
        // The same firework template is given both to the tool prefab and to the game-over panel.
        GameObject firework = Engine.Prefab("Firework");
        Picture(firework, "firework");
        Add<SelfDestroy>(firework, d => d.dieAfter = 0.5f);

        GameObject cage = Engine.Prefab("Cage");
        Picture(cage, "cage");
        Add<Cage>(cage);
        // There are 8 tile templates, indexed 0 to 7. Indices 0 to 6 are named "Tile 1" to "Tile
        // 7", and index 7 is named "Block". col_id is the index.
        GameObject[] tiles = new GameObject[8];
        for (int k = 0; k < 8; k++)
        {
            int id = k;
            tiles[k] = Engine.Prefab(k < 7 ? "Tile " + (k + 1) : "Block");
            Picture(tiles[k], "tile");
            Add<BoxCollider>(tiles[k], b => b.size = new Vector2(2, 2));
            Add<Tile>(tiles[k], t =>
            {
                t.col_id = id;
                // For example, id = 2 gives the frames "tile 3 frame 0" through "tile 3 frame 4",
                // and id = 7 gives "block frame 0" through "block frame 4".
                t.tileSprite = Sprites(id < 7 ? "tile " + (id + 1) + " frame " : "block frame ", 5);
                t.cagePrefab = cage;
            });
        }

        GameObject trail = Engine.Prefab("Trail");
        Picture(trail, "trail");
        // Passing first = 1 numbers the frames "trail 1" to "trail 7", not from 0.
        Add<Trail>(trail, t => t.spr = Sprites("trail ", 7, 1));

        GameObject tool = Engine.Prefab("Tool");
        Picture(tool, "tool wrapped");
        Add<BoxCollider>(tool, b => b.size = new Vector2(1.35f, 1.35f));
        GameObject[] pinwheels = new GameObject[2];
        for (int i = 0; i < 2; i++)
            Picture(pinwheels[i] = Obj("Pinwheel " + i, tool, i == 0 ? -0.4f : 0.4f, 0.4f, -0.1f), "pinwheel");
        Add<Tool>(tool, t =>
        {
            // The sprites are in the order remove, plus one, minus one, jump.
            t.toolSpr = new[] { new Sprite("tool remove"), new Sprite("tool plus one"), new Sprite("tool minus one"), new Sprite("tool jump") };
            t.pinwheel = pinwheels;
            t.firework = firework;
        });

        GameObject toolLock = Engine.Prefab("Lock");
        Picture(toolLock, "lock");
        Add<ToolLock>(toolLock, l => l.unlock = new Sprite("unlock"));

        GameObject blast = Engine.Prefab("Text Blast");
        Add<TextMesh>(blast);
        // The shadow text mesh sits 0.1 right, 0.1 down and 0.1 behind the main text, and it is
        // copied with every blast.
        Add<TextMesh>(Obj("Shadow", blast, 0.1f, -0.1f, 0.1f));
        Add<TextBlast>(blast);

        GameObject tutorial = Engine.Prefab("Tutorial");
        // The tutorial starts 19.2 above centre at z = -7, which is in front of the goal and
        // game-over panels at -5 and the paused panel at -6.
        tutorial.transform.localPosition = new Vector3(0, 19.2f, -7);
        Picture(tutorial, "tutorial");
        Add<Tutorial>(tutorial, t => t.pageSprite = Sprites("tutorial page ", 5, 1));

        // GameoverPanel, GoalPanel and TopBar are called inside this lambda, so they are built
        // while the controller's fields are being set.
        Add<PlayController>(Obj("Play Controller"), p =>
        {
            p.text_blast = blast;
            p.gameoverPanel = GameoverPanel(firework);
            p.tutorial = tutorial;
            p.goalPanel = GoalPanel(tutorial);
            p.topBar = TopBar();
            p.tileObj = tiles;
            p.trail = trail;
            p.toolPrefab = tool;
            p.lockPrefab = toolLock;
        });

        Label("Text", Obj("Tooltip", null, 0, -8.2f));
        for (int i = 0; i < 2; i++)
        {
            // There are two slips at the same spot. The back slip sits 0.1 farther back (0.9
            // against 0.8), and each QuoteStreamer gets its order, 0 or 1.
            GameObject slip = Obj(i == 0 ? "Trivia_slip_front" : "Trivia_slip_back", null, 0, 6.4f, 0.8f + 0.1f * i);
            Picture(slip, "trivia slip");
            Text text = Label("Text", slip);
            int order = i;
            Add<QuoteStreamer>(slip, q =>
            {
                q.txtbox = text;
                q.order = order;
            });
        }

        GameObject pausePanel = Engine.Prefab("Paused Panel");
        pausePanel.transform.localPosition = new Vector3(0, 0, -6);
        Picture(pausePanel, "paused panel");
        Add<PausedPanel>(pausePanel);
        // The three buttons stack down the paused panel at y = 2, 0 and -2.
        PauseButton<PausedResumeButton>(pausePanel, "Resume", 2, "Back to the game", "Resume?", "Resuming");
        PauseButton<PausedRestartButton>(pausePanel, "Restart", 0, "Play this level again", "Restart?", "Restarting");
        PauseButton<PausedExitButton>(pausePanel, "Exit", -2, "Back to the levels", "Exit?", "Exiting");
        // The Pause button sits at the top right and the Camera Pan button at the bottom right.
        // Both use 1.2-wide boxes.
        Add<PauseControl>(Button("Pause", null, 4.6f, 8.9f, -1, 1.2f), p => p.pausePanel = pausePanel);

        Add<CameraPan>(Button("Camera Pan", null, 4.6f, -8.9f, -1, 1.2f), c => c.dir = CameraPan.Dir.right);
    }

    /// <summary>A button that asks to confirm on the first press and acts on the second.</summary>
    static T PauseButton<T>(GameObject parent, string name, float y, string sub, string confirm, string confirmed)
        where T : PauseCommon, new()
    {
        // Each button is 4 by 1.6. Its main label sits 0.3 above centre and its sub label 0.3
        // below.
        GameObject button = Button(name, parent, 0, y, -1, 4, 1.6f);
        Text main = Label("Main Text", button, 0, 0.3f, name);
        Text subText = Label("Sub Text", button, 0, -0.3f, sub);
        // T must derive from PauseCommon so that the four text fields exist. It must also have a
        // parameterless constructor, because Add requires one.
        return Add<T>(button, b =>
        {
            b.mainText = main;
            b.subText = subText;
            b.confirmText = confirm;
            b.confirmedText = confirmed;
        });
    }

    /// <summary>The icon of the moves, sevens or unlocks ("Move", "Seven", "Unlock").</summary>
    static GameObject Icon(string name, GameObject parent, float x, float y)
    {
        GameObject icon = Obj(name + " Icon", parent, x, y);
        // For example, "Move" gives the sprite "moves icon".
        Picture(icon, name.ToLowerInvariant() + "s icon");
        return icon;
    }

    static GameObject TopBar()
    {
        GameObject bar = Obj("Top Bar", null, 0, 8.2f);
        // The icons sit at x = -1.8, 0.9 and 3.6, and each count label below is 0.8 to the right
        // of its icon. The score has no icon and sits at x = -4.
        GameObject move = Icon("Move", bar, -1.8f, 0), seven = Icon("Seven", bar, 0.9f, 0), unlock = Icon("Unlock", bar, 3.6f, 0);
        Add<TopBar>(bar, t =>
        {
            t.moveIcon = move;
            t.sevenIcon = seven;
            t.unlockedIcon = unlock;
            t.scoreTxt = Label("Score", bar, -4, 0);
            t.moveTxt = Label("Moves", bar, -1, 0);
            t.sevenTxt = Label("Sevens", bar, 1.7f, 0);
            t.unlockedTxt = Label("Unlocks", bar, 4.4f, 0);
        });
        return bar;
    }

    /// <summary>
    /// The panel's screen-sized box catches presses meant for objects behind it.
    /// </summary>
    static GameObject GoalPanel(GameObject tutorial)
    {
        GameObject panel = Engine.Prefab("Goal Panel");
        panel.transform.localPosition = new Vector3(0, 0, -5);
        Picture(panel, "goal panel");
        Add<BoxCollider>(panel, b => b.size = new Vector2(10.8f, 19.2f));
        Add<GoalPanel>(panel, g =>
        {
            // The labels form a grid. The goal row is at y = 1 and the record row at y = -1, with
            // score, moves, sevens and unlocks in columns at x = -3, -1, 1 and 3.
            g.goal_text = Label("Goal", panel, 0, 3);
            g.goal_score = Label("Goal Score", panel, -3, 1);
            g.goal_moves = Label("Goal Moves", panel, -1, 1);
            g.goal_sevens = Label("Goal Sevens", panel, 1, 1);
            g.goal_unlocks = Label("Goal Unlocks", panel, 3, 1);
            g.record_score = Label("Record Score", panel, -3, -1);
            g.record_moves = Label("Record Moves", panel, -1, -1);
            g.record_sevens = Label("Record Sevens", panel, 1, -1);
            g.record_unlocks = Label("Record Unlocks", panel, 3, -1);
            g.tutorial = tutorial;
        });
        return panel;
    }

    static GameObject GameoverPanel(GameObject firework)
    {
        GameObject panel = Engine.Prefab("Gameover Panel");
        panel.transform.localPosition = new Vector3(0, 0, -5);
        Picture(panel, "gameover panel");
        // The icons stack at x = -2 with y = 0, -1.5 and -3, the same heights as the moves, sevens
        // and unlocks labels set below.
        GameObject move = Icon("Move", panel, -2, 0), seven = Icon("Seven", panel, -2, -1.5f), unlock = Icon("Unlock", panel, -2, -3);
        GameObject next = Button("Next", panel, 2, -5.5f);
        // The Next button starts hidden. Gameover holds it as nextButton.
        next.SetActive(false);
        Text nextMain = Label("Main Text", next, 0, 0.3f, "Next");
        Text nextSub = Label("Sub Text", next, 0, -0.3f);
        Add<GameoverNextButton>(next, b =>
        {
            b.mainText = nextMain;
            b.subText = nextSub;
            b.confirmText = "Next level?";
            b.confirmedText = "Next level";
        });
        // The Menu button sits at x = -2, level with Next, and goes to "Level".
        Add<Transition>(Button("Menu", panel, -2, -5.5f), t => t.nextScene = "Level");
        Add<Gameover>(panel, g =>
        {
            g.nextButton = next;
            g.gameover_text = Label("Title", panel, 0, 3);
            g.curr_score = Label("Score", panel, 0, 1.5f);
            g.curr_moves = Label("Moves", panel, 0, 0);
            g.curr_sevens = Label("Sevens", panel, 0, -1.5f);
            g.curr_unlocks = Label("Unlocks", panel, 0, -3);
            // The best values sit 2.5 to the right of the current values, on the same heights.
            g.rec_score = Label("Best Score", panel, 2.5f, 1.5f);
            g.rec_moves = Label("Best Moves", panel, 2.5f, 0);
            g.rec_sevens = Label("Best Sevens", panel, 2.5f, -1.5f);
            g.rec_unlocks = Label("Best Unlocks", panel, 2.5f, -3);
            g.move_icon = move;
            g.seven_icon = seven;
            g.unlock_icon = unlock;
            g.firework = firework;
        });
        return panel;
    }
}
