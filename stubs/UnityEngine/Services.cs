// Stand-in for the game engine: application, screen, input, time, log, resources, sound, saved
// preferences and the platform's game service (a local user that signs in and keeps what is reported).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Fixed at false in this stub, while Unity gives true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>The scene is changed at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Print("quit");
        }

        /// <summary>
        /// This stub prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("open url: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// This stub returns a fixed portrait size, while Unity reports the current screen or
        /// window in pixels.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode { None, Backspace, Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePosition;
        /// <summary>
        /// Only button 0 ever reads as pressed in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Engine.key == key;
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    /// <summary>Reads src/Resources as copied beside the build: .txt, .wav and .png files.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".wav": return new AudioClip { name = name };
                case ".png": return new Sprite(name);
                default: return null;
            }
        }

        /// <summary>The asset at that path (no extension), or null.</summary>
        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir))
                return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
            return file == null ? null : FromFile(file);
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Path.Combine(Root, folder);
            if (!Directory.Exists(dir))
                return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(FromFile).OfType<T>().ToArray();
        }
    }

    public static class AudioListener
    {
        /// <summary>While true no sound plays.</summary>
        public static bool pause;
    }

    /// <summary>Each sound that plays prints its clip's name; none plays while AudioListener.pause is set.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        static void Sound(AudioClip clip)
        {
            if (clip != null && !AudioListener.pause)
                Engine.Print("sound: " + clip.name);
        }

        public void Play() => Sound(clip);
        /// <summary>
        /// Does nothing in this stub, while Unity halts the playing clip.
        /// </summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) => Sound(clip);
        /// <summary>
        /// In this stub the volume scale, like the volume field, is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Sound(clip);
    }

    /// <summary>Kept in a file, so that saved values survive a restart. The environment variable
    /// PREFS_FILE names the file (prefs.txt in the working folder when it is unset).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Load()
        {
            file = Environment.GetEnvironmentVariable("PREFS_FILE") ?? "prefs.txt";
            values.Clear();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        values[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
        }

        static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));

        public static string GetString(string key, string defaultValue) =>
            values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // This stub writes the whole file on every set, while Unity writes on PlayerPrefs.Save
            // or on quitting.
            Save();
        }

        /// <summary>
        /// This stub parses whatever string is stored, so a value set with SetString can read back
        /// as an int; Unity keeps the types apart and gives the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue) =>
            int.TryParse(GetString(key, null), out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        /// <summary>Always succeeds.</summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Print("social: signed in");
            callback(true);
        }
    }

    /// <summary>A plain stand-in for the platform's game service: reports are kept and printed.</summary>
    public static class Social
    {
        public static LocalUser localUser { get; private set; } = new LocalUser();
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        internal static void Reset()
        {
            localUser = new LocalUser();
            Scores.Clear();
            Progress.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Engine.Print("social: score " + score + " to " + board);
            callback(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Progress[achievement] = progress;
            Engine.Print("social: achievement " + achievement + " " + progress + "%");
            callback(true);
        }

        public static void ShowLeaderboardUI() => ShowUI("leaderboards", Scores.Select(p => p.Key + " " + p.Value));

        public static void ShowAchievementsUI() => ShowUI("achievements", Progress.Select(p => p.Key + " " + p.Value + "%"));

        static void ShowUI(string title, IEnumerable<string> lines)
        {
            Engine.Print("social: " + title + " screen");
            foreach (string line in lines.DefaultIfEmpty("(nothing reported)"))
                Engine.Print("  " + line);
        }
    }
}
