/*
 * Holds the game's shared static state and fills it at startup from saved preferences and bundled
 * text resources. Awake keeps the object alive across scenes. Start reads the sound and tutorial
 * flags, best totals, last finished level and achievement flags, then starts a coroutine that
 * loads trivia, level layouts and per-level records in successive frames. Other scripts read and
 * write these statics directly, and the per-level arrays stay null until the coroutine reaches
 * them. Per-level arrays get max_level + 1 slots, which is 80 with the default of 79.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class GV : MonoBehaviour
{
    /// <summary>
    /// This value decides which IDs ChartManager uses, and whether level buttons send levels above
    /// demo_level to DemoLanding.
    /// </summary>
    public static GV.STORE appstore = GV.STORE.webdemo;
    public static bool playonce = false;
    public static int sound_on = 1;
    public static int tutorial_on = 1;
    public static int level = 0;
    /// <summary>
    /// Highest zero-based level index. Per-level arrays hold max_level + 1 entries.
    /// </summary>
    public static int max_level = 79;
    public static int demo_level = 15;
    public static int num_achieve = 0;
    public static int[] achieved;
    public static int num_leader = 0;
    public static int max_score = 0;
    public static int max_moves = 0;
    public static int max_sevens = 0;
    public static int max_unlocks = 0;
    public static int max_combo = 0;
    public static int[] max_score_lvl;
    public static int[] min_moves_lvl;
    public static int[] max_sevens_lvl;
    public static int[] max_unlocks_lvl;
    public static List<string> quote;
    public static string[,] level_str;
    public static int[,] level_tgt;
    public static int level_type;
    public static int tgt_score;
    public static int tgt_moves;
    public static int tgt_sevens;
    public static int tgt_unlocks;
    public static int score;
    public static int num_moves;
    public static int num_sevens;
    public static int num_unlocks;
    public static int curr_max_combo;
    /// <summary>
    /// -1 means no level is finished yet, so LevelMenuControl unlocks only level 0.
    /// </summary>
    public static int done_level = -1;
    public static GV.STATE state = GV.STATE.play;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        GV.sound_on = EncryptedPlayerPrefs.GetInt("sound_on", 1);
        // Applies the saved mute through the global listener pause, the same way
        // SoundSetting.turnOff does.
        if (GV.sound_on == 0)
            AudioListener.pause = true;
        GV.tutorial_on = EncryptedPlayerPrefs.GetInt("tutorial_on", 1);
        GV.level = 0;
        GV.playonce = false;
        // The counts set here match the 10 achievement and 6 leaderboard IDs that ChartManager
        // builds.
        GV.num_achieve = 10;
        GV.achieved = new int[GV.num_achieve];
        GV.num_leader = 6;
        GV.max_score = EncryptedPlayerPrefs.GetInt("max_score", 0);
        GV.max_moves = EncryptedPlayerPrefs.GetInt("max_moves", 0);
        GV.max_sevens = EncryptedPlayerPrefs.GetInt("max_sevens", 0);
        GV.max_unlocks = EncryptedPlayerPrefs.GetInt("max_unlocks", 0);
        GV.max_combo = EncryptedPlayerPrefs.GetInt("max_combo", 0);
        GV.done_level = EncryptedPlayerPrefs.GetInt("done_level", -1);
        for (int index = 0; index < GV.num_achieve; ++index)
            GV.achieved[index] = EncryptedPlayerPrefs.GetInt("achieved_" + index, 0);
        this.StartCoroutine(this.loading());
    }

    private System.Collections.IEnumerator loading()
    {
        this.load_trivias();
        // Each yield hands control back for one frame, so the three loads run on successive
        // frames.
        yield return null;
        this.load_levels();
        yield return null;
        this.load_records();
        yield return null;
    }

    private void load_trivias()
    {
        GV.quote = new List<string>();
        TextAsset textAsset = Resources.Load("facts") as TextAsset;
        StringReader stringReader = new StringReader(textAsset.text);
        string str;
        while ((str = stringReader.ReadLine()) != null)
        {
            // Lines of 140 characters or more are dropped.
            if (str.Length < 140)
                GV.quote.Add(str);
        }
        stringReader.Close();
    }

    private void load_levels()
    {
        GV.level_str = new string[GV.max_level + 1, 8];
        GV.level_tgt = new int[GV.max_level + 1, 2];
        TextAsset textAsset = Resources.Load("levels") as TextAsset;
        StringReader stringReader = new StringReader(textAsset.text);
        int num_levels = 0;
        string str;
        while ((str = stringReader.ReadLine()) != null)
        {
            // Each level takes a 12-line block: one line here, 8 lines read into slots 0–7, 2
            // integer targets, then one skipped separator line. A file with more than max_level +
            // 1 blocks overruns the arrays, and a non-integer target line makes int.Parse throw.
            GV.level_str[num_levels, 0] = str;
            for (int index = 0; index < 8; ++index)
                GV.level_str[num_levels, index] = stringReader.ReadLine();
            for (int index = 0; index < 2; ++index)
                GV.level_tgt[num_levels, index] = int.Parse(stringReader.ReadLine());
            stringReader.ReadLine();
            ++num_levels;
        }
        stringReader.Close();
        UnityEngine.Debug.Log("num levels=" + num_levels);
    }

    private void load_records()
    {
        GV.max_score_lvl = new int[GV.max_level + 1];
        GV.min_moves_lvl = new int[GV.max_level + 1];
        GV.max_sevens_lvl = new int[GV.max_level + 1];
        GV.max_unlocks_lvl = new int[GV.max_level + 1];
        for (int index = 0; index <= GV.max_level; ++index)
        {
            GV.max_score_lvl[index] = EncryptedPlayerPrefs.GetInt("max_score_" + index, 0);
            // Missing minimum-move records default to 999999, so any real move count beats them.
            // The other records default to 0.
            GV.min_moves_lvl[index] = EncryptedPlayerPrefs.GetInt("min_moves_" + index, 999999);
            GV.max_sevens_lvl[index] = EncryptedPlayerPrefs.GetInt("max_sevens_" + index, 0);
            GV.max_unlocks_lvl[index] = EncryptedPlayerPrefs.GetInt("max_unlocks_" + index, 0);
        }
    }

    public enum STORE
    {
        ios,
        google,
        amazon,
        webdemo,
    }

    /// <summary>
    /// Play state is the initial value of GV.state.
    /// </summary>
    public enum STATE
    {
        paused,
        play,
        animating,
        win,
        lose,
    }
}
