// Starts the game as the engine would (first scene "Splash") and carries out the typed commands.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Sets up the game and turns typed commands into engine input. Start clears the engine with a
/// seed, registers every scene builder under the name used by scripts that change scene, then
/// builds "Splash". Command splits a line into a verb and its argument. It turns clicks, taps,
/// swipes, key presses and waits into frames run through Engine, or prints the scene with show.
/// </summary>
public static class Session
{
    /// <summary>
    /// This text is printed at start-up and again for any unknown command.
    /// </summary>
    public const string Help = "commands: click PATH | tap X Y | swipe left|right | key escape|backspace | wait SECONDS | show";

    /// <summary>Registers the scenes and builds the first one; the random numbers follow the seed.</summary>
    public static void Start(int seed)
    {
        // Reset clears the scene table, so it must come before the registrations.
        Engine.Reset(seed);
        Engine.RegisterScene("Splash", MenuScenes.Splash);
        Engine.RegisterScene("Intro", MenuScenes.Intro);
        Engine.RegisterScene("Level", MenuScenes.Level);
        Engine.RegisterScene("Achievement", MenuScenes.Achievement);
        Engine.RegisterScene("DemoLanding", MenuScenes.DemoLanding);
        Engine.RegisterScene("Play", PlayScene.Build);
        // This has to come after every registration, because it looks "Splash" up by name.
        Engine.LoadFirstScene("Splash");
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static void Command(string line)
    {
        // Splitting into at most two parts keeps the whole argument together. For example, "tap
        // 1.5 -2" gives "tap" and "1.5 -2".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "click":
                // The click lands at the object's world position. It therefore hits whichever box
                // is nearest the camera at that point, which may not be the named object.
                GameObject target = GameObject.Find(arg);
                if (target == null)
                    Engine.Print("no active object " + arg);
                else
                    Tap(target.transform.position);
                break;
            case "tap":
                string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Tap(new Vector3(Number(xy[0]), Number(xy[1]), 0));
                break;
            case "swipe":
                // A swipe runs across 30% to 70% of the screen width at 5% of its height. Only
                // "left" reverses it, so any other argument swipes right.
                float left = Screen.width * 0.3f, right = Screen.width * 0.7f, y = Screen.height * 0.05f;
                bool toLeft = arg == "left";
                Engine.Drag(new Vector3(toLeft ? right : left, y, 0), new Vector3(toLeft ? left : right, y, 0));
                break;
            case "key":
                // Any argument other than "escape" presses Backspace.
                Engine.PressKey(arg == "escape" ? KeyCode.Escape : KeyCode.Backspace);
                break;
            case "wait":
                // For example, "wait 0.5" gives round(0.5 × 60) = 30 frames. The loop stops early
                // if the game asks to quit.
                for (int frames = (int)Math.Round(Number(arg) / Engine.FrameTime); frames > 0 && !Engine.QuitRequested; frames--)
                    Engine.Frame();
                break;
            case "show":
                Console.Write(Engine.Show());
                break;
            default:
                Engine.Print(Help);
                break;
        }
    }

    /// <summary>Presses and releases at a world point.</summary>
    static void Tap(Vector3 world)
    {
        // The tap lasts two frames: one press and one release at the same screen point.
        Vector3 p = Engine.WorldToScreen(world);
        Engine.Drag(p, p);
    }
}
