// Stand-in for the game engine: the world of objects, the frame loop with its messages and
// coroutines, instantiation, scene loading, input and a text view of what would be on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static string pendingScene;
        internal static double time;
        internal static int frame;
        internal static Vector3 mousePosition;
        internal static bool mouseDown, mouseUp;
        internal static KeyCode key;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>How many messages or coroutines threw, as the engine's console would show.</summary>
        public static int Errors { get; private set; }

        /// <summary>Empties the world and sets time, input, sound, prefs and the random seed anew.</summary>
        public static void Reset(int seed)
        {
            roots.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            scenes.Clear();
            pendingScene = null;
            time = 0;
            frame = 0;
            Time.timeScale = 1f;
            mouseDown = mouseUp = false;
            key = KeyCode.None;
            QuitRequested = false;
            Errors = 0;
            AudioListener.pause = false;
            Application.loadedLevelName = null;
            Random.InitState(seed);
            PlayerPrefs.Load();
            Social.Reset();
        }

        public static void Print(string line) => Console.WriteLine(line);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds the first scene, as the engine does at start (no OnLevelWasLoaded).</summary>
        public static void LoadFirstScene(string name) => Build(name);

        /// <summary>A template that lives outside the scene: never awakened, updated, clicked or found.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false) { prefab = true };

        // ---- the frame ----

        public static void Frame()
        {
            foreach (Component c in LiveComponents())
                if (c.awoken && !c.started && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            // Only OnMouseDown is sent, to every component of the hit object. Unity also sends
            // OnMouseUp, OnMouseDrag and OnMouseUpAsButton, which this stub never calls.
            if (mouseDown)
            {
                GameObject hit = HitTest(ScreenToWorld(mousePosition));
                if (hit != null)
                    foreach (Component c in hit.components.ToList())
                        Send(c, "OnMouseDown");
            }
            foreach (Component c in LiveComponents())
                if (c.started && c.gameObject.activeInHierarchy && !c.destroyed)
                    Send(c, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.waitingFor == null && frame >= c.resumeFrame && time >= c.resumeTime - 1e-6
                    && c.owner.gameObject.activeInHierarchy)
                    Step(c);
            DestroyPending();
            if (pendingScene != null)
                LoadPendingScene();
            mouseDown = mouseUp = false;
            key = KeyCode.None;
            // Time advances by a fixed 1/60 second per frame, scaled by timeScale, where Unity
            // measures the real time that passed.
            time += FrameTime * Time.timeScale;
            frame++;
        }

        /// <summary>Presses at a screen point in one frame and releases at another in the next.</summary>
        public static void Drag(Vector3 from, Vector3 to)
        {
            mousePosition = from;
            mouseDown = true;
            Frame();
            mousePosition = to;
            mouseUp = true;
            Frame();
        }

        public static void PressKey(KeyCode k)
        {
            key = k;
            Frame();
        }

        // ---- messages ----

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        static void Send(Component c, string message)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Fail(c.GetType().Name + "." + message, e.InnerException);
            }
        }

        static void Fail(string where, Exception e)
        {
            Errors++;
            Print("error in " + where + ": " + e);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Fail(c.owner.GetType().Name + " coroutine", e);
                    more = false;
                }
                if (!more)
                {
                    Finish(c);
                    return;
                }
                // Any yielded value other than WaitForSeconds or a Coroutine resumes on the next
                // frame. In Unity, a WaitForEndOfFrame would instead resume at the end of the
                // current frame.
                c.resumeFrame = frame + 1;
                c.resumeTime = 0;
                if (c.routine.Current is WaitForSeconds w)
                    c.resumeTime = time + w.seconds;
                else if (c.routine.Current is Coroutine child)
                {
                    if (child.done)
                        continue;
                    c.waitingFor = child;
                    child.waitedBy = c;
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            Coroutine parent = c.waitedBy;
            if (parent != null && !parent.done && parent.waitingFor == c)
            {
                parent.waitingFor = null;
                Step(parent);
            }
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.FindAll(which))
                c.done = true;
            coroutines.RemoveAll(which);
        }

        // ---- objects ----

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject d in Tree(child.gameObject))
                    yield return d;
        }

        /// <summary>Every active object of the scene, parents before their children.</summary>
        internal static List<GameObject> Live() =>
            roots.ToList().SelectMany(Tree).Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        static List<Component> LiveComponents() => Live().SelectMany(g => g.components).ToList();

        internal static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            return Live().FirstOrDefault(g =>
            {
                Transform t = g.transform;
                for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.gameObject.name != parts[i])
                        return false;
                return true;
            });
        }

        internal static void AwakeTree(GameObject g)
        {
            if (building || !g.InScene)
                return;
            foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (Component c in o.components.ToList())
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
        }

        /// <summary>Copies the whole hierarchy with its components' field values; references that point
        /// inside the original point at the copy's own parts. Awake runs on the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            copy.name = original.name + "(Clone)";
            roots.Add(copy);
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.rotation = rotation.Value;
            AwakeTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, false) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        /// <summary>The engine's own components keep all their state; a script keeps its public fields.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly))
                {
                    // Unity also copies private fields marked SerializeField, but here every
                    // non-public field of a script is skipped. Arrays of other types and plain
                    // class objects are also shared by reference with the original, where Unity's
                    // serialized copy gives the clone its own.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!f.IsPublic && t.Assembly != typeof(Engine).Assembly))
                        continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is Object[] array)
                    {
                        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                            copy.SetValue(array[i] != null && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                GameObject g = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (g != null && !g.prefab)
                    DestroyNow(g);
            }
        }

        static void DestroyNow(GameObject g)
        {
            List<GameObject> all = Tree(g).ToList();
            foreach (GameObject o in all)
                foreach (Component c in o.components.ToList())
                    if (c.awoken)
                        Send(c, "OnDestroy");
            if (g.transform.parent != null)
                g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            StopCoroutines(c => c.owner.destroyed);
        }

        // ---- scenes ----

        static void Build(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Print("error: no scene " + name);
                return;
            }
            Application.loadedLevelName = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            // Awake runs only after the whole builder has finished, so fields set in the builders
            // are in place first. In Unity, AddComponent called from code runs Awake at once.
            foreach (GameObject g in roots.ToList())
                AwakeTree(g);
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in roots.ToList())
                if (!g.kept)
                    DestroyNow(g);
            Build(name);
            foreach (Component c in LiveComponents())
                Send(c, "OnLevelWasLoaded");
        }

        // ---- screen ----

        internal static Camera MainCamera() =>
            Live().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        static (Vector3 position, float size) View()
        {
            Camera cam = MainCamera();
            return cam == null ? (Vector3.zero, Screen.height / 200f) : (cam.transform.position, cam.orthographicSize);
        }

        static Vector3 ScreenToWorld(Vector3 p)
        {
            (Vector3 cam, float size) = View();
            float unit = Screen.height / 2f / size;
            return new Vector3(cam.x + (p.x - Screen.width / 2f) / unit, cam.y + (p.y - Screen.height / 2f) / unit, 0);
        }

        public static Vector3 WorldToScreen(Vector3 p)
        {
            (Vector3 cam, float size) = View();
            float unit = Screen.height / 2f / size;
            return new Vector3(Screen.width / 2f + (p.x - cam.x) * unit, Screen.height / 2f + (p.y - cam.y) * unit, 0);
        }

        /// <summary>The active object with a box collider under the world point that is nearest to the camera.</summary>
        static GameObject HitTest(Vector3 p)
        {
            GameObject best = null;
            foreach (GameObject g in Live())
            {
                BoxCollider box = g.GetComponent<BoxCollider>();
                if (box == null)
                    continue;
                Vector3 c = g.transform.position, s = g.transform.lossyScale;
                // The point is tested against the box in x and y only, ignoring the object's
                // rotation. Unity instead casts a ray against the collider in 3D.
                bool inside = Math.Abs(p.x - c.x) <= Math.Abs(box.size.x * s.x) / 2
                    && Math.Abs(p.y - c.y) <= Math.Abs(box.size.y * s.y) / 2;
                if (inside && (best == null || c.z <= best.transform.position.z))
                    best = g;
            }
            return best;
        }

        /// <summary>The scene's name, then each active object: path, position, sprite, colour where not white, text.</summary>
        public static string Show()
        {
            StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + "\n");
            foreach (GameObject g in Live())
            {
                string path = g.name;
                for (Transform t = g.transform.parent; t != null; t = t.parent)
                    path = t.gameObject.name + "/" + path;
                s.Append(path).Append(' ').Append(g.transform.position);
                foreach (Component c in g.components)
                {
                    if (c is SpriteRenderer r)
                    {
                        s.Append(" sprite=").Append(r.sprite == null ? "none" : r.sprite.name);
                        if (!r.color.IsWhite)
                            s.Append(" color=").Append(r.color);
                    }
                    if (c is Renderer rr && rr.HasMaterial && !rr.material.color.IsWhite)
                        s.Append(" material=").Append(rr.material.color);
                    if (c is Camera cam)
                        s.Append(" camera size=").Append(cam.orthographicSize.ToString("0.##",
                            System.Globalization.CultureInfo.InvariantCulture)).Append(" background=").Append(cam.backgroundColor);
                    if (c is TextMesh m && m.text != "")
                        s.Append(" text=\"").Append(m.text).Append('"');
                    if (c is UI.Text u)
                    {
                        if (u.text != "")
                            s.Append(" text=\"").Append(u.text).Append('"');
                        if (!u.color.IsWhite)
                            s.Append(" color=").Append(u.color);
                    }
                }
                s.Append('\n');
            }
            return s.ToString();
        }
    }
}
