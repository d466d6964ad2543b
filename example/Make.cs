// Small helpers with which the example builds scene objects and prefabs in code. Every sprite is a
// blank placeholder named after what it stands for.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    public static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static SpriteRenderer Picture(GameObject g, string sprite) => Add<SpriteRenderer>(g, r => r.sprite = new Sprite(sprite));

    public static Sprite[] Sprites(string prefix, int count, int first = 0) =>
        Enumerable.Range(first, count).Select(i => new Sprite(prefix + i)).ToArray();

    /// <summary>An object with a sprite and a box collider, so that a press can land on it.</summary>
    public static GameObject Button(string name, GameObject parent, float x, float y, float z = -1, float w = 2.4f, float h = 1f)
    {
        GameObject g = Obj(name, parent, x, y, z);
        Picture(g, name.ToLowerInvariant() + " button");
        Add<BoxCollider>(g, b => b.size = new Vector2(w, h));
        return g;
    }

    public static Text Label(string name, GameObject parent, float x = 0, float y = 0, string text = "") =>
        Add<Text>(Obj(name, parent, x, y), t => t.text = text);

    public static void Camera() => Add<Camera>(Obj("Main Camera", null, 0, 0, -10), c => c.gameObject.tag = "MainCamera");

    public static void Back(string nextScene) => Add<BackButton>(Obj("Back Button"), b => b.nextScene = nextScene);

    public static void Stores(float y)
    {
        Add<OpenStore>(Button("Garnevio Store", null, -2.6f, y), s => s.developer = "garnevio");
        Add<OpenStore>(Button("Partner Store", null, 2.6f, y), s => s.developer = "partner");
    }
}
