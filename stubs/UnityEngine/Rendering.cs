// Stand-in for the game engine: what a renderer would show, kept as state that Engine.Show prints,
// the camera, and the box collider that decides which object a press lands on.
using System;

namespace UnityEngine
{
    /// <summary>A named placeholder for a picture.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material ownMaterial;

        /// <summary>This renderer's own material, made when first asked for.</summary>
        public Material material => ownMaterial ??= new Material();

        internal bool HasMaterial => ownMaterial != null;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>An orthographic camera looking along +z: nearer objects have a smaller z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f);

        public static Camera main => Engine.MainCamera();
    }

    /// <summary>Makes an object pressable; its size scales with the object.</summary>
    public class BoxCollider : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Present because a script names the namespace; no member of it is called.</summary>
    public static class SceneManager { }
}
