/*
 * A fading afterimage. setup picks its sprite and sets half alpha, then every frame alpha drops by
 * 0.05 until it goes below zero, about 10 frames, and the object is destroyed.
 */
using UnityEngine;

public class Trail : MonoBehaviour {
    public Sprite[]   spr;
    private SpriteRenderer ren;
    private Color     col;

    void Update () {
        col.a -= 0.05f;
        if (col.a < 0.0f) {
            Destroy (gameObject);
        } else {
            ren.color = col;
        }
    }

    /// <summary>
    /// Has to run before the first Update, because Update uses ren and the alpha that this method
    /// sets.
    /// </summary>
    public void setup (int id) {
        ren = GetComponent<SpriteRenderer> ();
        ren.sprite = spr[id];
        col = ren.color;
        col.a = 0.5f;
        ren.color = col;
    }
}
