// The example's menu scenes, built in code with just the objects that the scripts reach.
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Builds each menu scene in code and is handed to the engine as scene builders by Session.Start.
/// The Make helpers create the objects, and the lambda given to Add sets a script's fields right
/// after the component is attached, since Add invokes it at once. Any object a script is wired to
/// must therefore already exist when that Add runs: the pinwheels, mask, skyline and flyer come
/// before IntroTitle7, and the panel comes before IntroSetting. Templates from Engine.Prefab stay
/// outside the scene and are only handed to scripts that copy them. Objects meant to start hidden
/// are switched off after their own children are built.
/// </summary>
static class MenuScenes
{
    /// <summary>The first scene: the persistent managers and the splash picture.</summary>
    public static void Splash()
    {
        Camera();
        Add<GV>(Obj("GV"));
        GameObject audio = Obj("Audio Manager (Persistent)");
        Add<AudioSource>(audio);
        Add<AudioManager>(audio);
        Add<ChartManager>(Obj("Chart Manager"));
        Add<AdMobManager2>(Obj("AdMob Manager"));
        Add<ViewControl>(Obj("View Control"));
        GameObject splash = Obj("Splash");
        Picture(splash, "splash");
        // This box is the same 10.8 by 19.2 size as the level mask, so a press anywhere over that
        // area lands on the splash picture.
        Add<BoxCollider>(splash, b => b.size = new Vector2(10.8f, 19.2f));
        // The scene name must match one registered in Session.Start, or the engine prints that
        // there is no such scene.
        Add<SplashFader>(splash, f => f.next_scene = "Intro");
    }

    public static void Intro()
    {
        Camera();
        // Camera.main finds the object tagged "MainCamera" by the call just above, so this line
        // has to stay after it. The type is written in full so that it names the engine's Camera
        // and not the Make helper.
        UnityEngine.Camera.main.backgroundColor = new Color(0.1f, 0.1f, 0.1f);
        Color dark = new Color(0.2f, 0.2f, 0.2f);
        // The depths run mask 5, skyline 4, flyer 3, and the prefabs below sit at 7 and 8. A
        // larger z is farther from the camera at -10, so these layers stack behind the title,
        // which sits at 0.
        GameObject mask = Obj("Mask", null, 0, 0, 5);
        Picture(mask, "intro mask").color = dark;
        GameObject skyline = Obj("Skyline", null, 0, -3, 4);
        Picture(skyline, "skyline").color = dark;
        GameObject flyer = Obj("Flyer", null, 3, 6, 3);
        Picture(flyer, "flyer").color = dark;
        Add<Pinwheel>(flyer);
        GameObject title = Obj("Title", null, 10, -5.5f);
        Picture(title, "title seven");
        GameObject[] pinwheels = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The pinwheels are children of the title, so these offsets are local: pinwheel 0 sits
            // at -1.2 and pinwheel 1 at +1.2, both 1.2 up and slightly in front.
            pinwheels[i] = Obj("Pinwheel " + i, title, i == 0 ? -1.2f : 1.2f, 1.2f, -0.1f);
            Picture(pinwheels[i], "pinwheel");
            Add<Pinwheel>(pinwheels[i], p => p.spin_factor = 0.5f);
            // They start hidden, and IntroTitle7 holds them through pinWheel0 and pinWheel1.
            pinwheels[i].SetActive(false);
        }
        Add<IntroTitle7>(title, t =>
        {
            t.delay = 2.5f;
            t.pinWheel0 = pinwheels[0];
            t.pinWheel1 = pinwheels[1];
            t.mask = mask;
            t.skyline = skyline;
            t.flyer = flyer;
        });
        GameObject letter = Obj("Title T", null, -2, 2, -0.5f);
        Picture(letter, "title letter");
        Add<IntroTitleT>(letter, t => t.delay = 3f);

        // This template lives outside the scene. It is only reached through the spawner's
        // intro_tile_prefab field, and the copies made from it carry the sprite array set here.
        GameObject tile = Engine.Prefab("Intro Tile");
        Picture(tile, "intro tile");
        // Sprites("intro tile ", 7) gives sprites named "intro tile 0" through "intro tile 6".
        Add<IntroTileAnime>(tile, a => a.spr = Sprites("intro tile ", 7));
        Add<IntroTileSpawner>(Obj("Intro Tiles"), s =>
        {
            s.intro_tile_prefab = tile;
            s.yc = 6.5f;
            s.delay = 1f;
        });
        GameObject stripe = Engine.Prefab("Stripe");
        // A position set on the template is carried into every copy made from it.
        stripe.transform.localPosition = new Vector3(0, 0, 8);
        Picture(stripe, "stripe");
        Add<SelfDestroy>(stripe);
        GameObject polygon = Engine.Prefab("Polygon");
        polygon.transform.localPosition = new Vector3(-3, 4, 7);
        Picture(polygon, "polygon");
        // The shadow is a child of the template, so it is copied with each polygon: offset 0.1
        // right, 0.1 down and 0.1 farther back.
        Picture(Obj("Shadow", polygon, 0.1f, -0.1f, 0.1f), "polygon");
        Add<SelfDestroy>(polygon, d => d.dieAfter = 3f);
        Add<RandomSprite>(polygon, r =>
        {
            r.dir = "Polygons";
            r.rotateRate = 0.5f;
        });
        Add<BackgroundAnime>(Obj("Background"), b =>
        {
            b.IntroStripe = stripe;
            b.IntroPolygon = polygon;
        });

        // The Play button starts at x = -8. MoveBounce moves it to (0, -4.2, -1) after 2.5
        // seconds, the same delay given to the title.
        GameObject play = Button("Play", null, -8, -4.2f, -1, 3, 1.2f);
        Add<Transition>(play, t =>
        {
            t.highlightSprite = new Sprite("play button lit");
            t.nextScene = "Level";
        });
        Add<MoveBounce>(play, m =>
        {
            m.delay = 2.5f;
            m.dest_pos = new Vector3(0, -4.2f, -1);
            m.sound = true;
        });
        // The button uses the default 2.4 by 1 box.
        GameObject resume = Button("Continue", null, 0, -5.6f);
        Add<LoadButton>(resume);
        Add<ClickNonSticky>(resume, c => c.highlightSprite = new Sprite("continue button lit"));
        // Four buttons in this row are 1.6 wide and sit at x = -3.6, -1.2, 1.2 and 3.6, which is
        // 2.4 apart.
        GameObject records = Button("Records", null, -3.6f, -7.2f, -1, 1.6f);
        Add<Transition>(records, t =>
        {
            t.highlightSprite = new Sprite("records button lit");
            t.nextScene = "Achievement";
        });
        Add<Bounce>(records);
        Add<ShowAchievement>(Button("Achievements", null, -1.2f, -7.2f, -1, 1.6f));
        Add<ShowLeaderboard>(Button("Leaderboards", null, 1.2f, -7.2f, -1, 1.6f));
        GameObject settings = Button("Settings", null, 3.6f, -7.2f, -1, 1.6f);
        // The panel is a child of the Settings button, so its offset (0.6, 2.2) is relative to
        // that button at (3.6, -7.2).
        GameObject panel = Obj("Settings Panel", settings, 0.6f, 2.2f);
        Add<SoundSetting>(Button("Sound", panel, 0, 1.2f, -1, 1.6f), s =>
        {
            s.onSprite = new Sprite("sound on");
            s.offSprite = new Sprite("sound off");
        });
        Add<TutorialSetting>(Button("Tutorial", panel, 0, 0, -1, 1.6f), s =>
        {
            s.onSprite = new Sprite("tutorial on");
            s.offSprite = new Sprite("tutorial off");
        });
        // The panel is hidden only after both toggles are built inside it. IntroSetting receives
        // it through the field named SoundSetting.
        panel.SetActive(false);
        Add<IntroSetting>(settings, s =>
        {
            s.offSprite = new Sprite("settings button");
            s.onSprite = new Sprite("settings button open");
            s.SoundSetting = panel;
        });
        // Stores places the two store buttons at x = ±2.6 on this row, and the Website button
        // fills the middle.
        Stores(-8.6f);
        Add<OpenUrl>(Button("Website", null, 0, -8.6f, -1, 2f), u => u.url = "http://website.example");
        Back("");
    }

    public static void Level()
    {
        Camera();
        GameObject panel = Obj("Level Panel", null, 0, 0.5f);
        for (int i = 0; i < 20; i++)
        {
            // The tiles form 4 columns of 20, which gives 5 rows. For example, i = 5 gives column
            // 1 and row 1, so x = -3.6 + 2.4 = -1.2 and y = 5 - 2.4 = 2.6. The last row sits at y
            // = -4.6 within the panel.
            GameObject tile = Obj("Level Tile " + i, panel, -3.6f + 2.4f * (i % 4), 5f - 2.4f * (i / 4));
            tile.tag = "level menu";
            Picture(tile, "level tile");
            Add<BoxCollider>(tile, b => b.size = new Vector2(2, 2));
            Picture(Obj("State", tile), "level state");
            Label("Text", Obj("Canvas", tile));
            // Each tile's LevelMenuControl gets its own index, 0 to 19, as base_level.
            int level = i;
            Add<LevelMenuControl>(tile, l =>
            {
                l.base_level = level;
                l.lockedSprite = new Sprite("level locked");
                l.unlockedSprite = new Sprite("level unlocked");
                l.doneSprite = new Sprite("level done");
            });
        }
        Add<LevelPanelControl>(panel);
        Pages(panel, -6.8f);
        GameObject endless = Button("Endless", null, 0, -6.8f);
        Picture(Obj("State", endless), "endless state");
        Label("Text", Obj("Canvas", endless));
        GameObject reminder = Obj("Reminder", endless, 0, 1.2f, -1);
        // The reminder text is hidden and is handed to EndlessLevelControl as reminder.
        Label("Text", reminder, 0, 0, "Finish level 20 to unlock");
        reminder.SetActive(false);
        Add<EndlessLevelControl>(endless, e =>
        {
            e.lockedSprite = new Sprite("endless locked");
            e.unlockedSprite = new Sprite("endless unlocked");
            e.reminder = reminder;
        });
        // At z = -5 the mask is nearer the camera than the tiles and buttons at -1 or 0. While it
        // is active, its screen-sized box takes presses in front of them.
        GameObject mask = Obj("Mask", null, 0, 0, -5);
        Picture(mask, "level mask");
        Add<BoxCollider>(mask, b => b.size = new Vector2(10.8f, 19.2f));
        Add<MaskControl>(mask);
        Back("Intro");
    }

    /// <summary>The "Next" and "Prev" buttons of a paged panel.</summary>
    static void Pages(GameObject panel, float y)
    {
        // Both buttons share the same panel field. Next sits at the right edge (x = 4.2) and Prev
        // at the left (x = -4.2).
        Add<NextPage>(Button("Next", null, 4.2f, y, -1, 1.6f), n => n.panel = panel);
        Add<PrevPage>(Button("Prev", null, -4.2f, y, -1, 1.6f), p => p.panel = panel);
    }

    public static void Achievement()
    {
        Camera();
        GameObject panel = Obj("Achieve Panel");
        for (int p = 0; p < 3; p++)
        {
            // The pages are laid side by side, 12.96 apart along x, inside one panel.
            GameObject page = Obj("Panel " + p, panel, 12.96f * p, 0);
            // Page 0 has 6 rows named "Leader H0" to "Leader H5". Pages 1 and 2 have 5 rows each,
            // named "Achieve H0" to "Achieve H4", and each of those rows gets an icon.
            for (int i = 0; i < (p == 0 ? 6 : 5); i++)
            {
                GameObject row = Obj((p == 0 ? "Leader H" : "Achieve H") + i, page, 0, 6f - 2.2f * i);
                Label("Main Text", row, 0.5f, 0.4f);
                Label("Sub Text", row, 0.5f, -0.4f);
                if (p > 0)
                    Picture(Obj("Icon", row, -3.5f, 0), "achievement icon");
            }
        }
        Add<AchievePanelControl>(panel);
        Pages(panel, -7.2f);
        Back("Intro");
    }

    public static void DemoLanding()
    {
        Camera();
        Stores(-2f);
        // The landing page's Back button leads to "Level".
        Back("Level");
    }
}
