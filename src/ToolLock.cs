/*
 * A lock sprite. On Start it grows toward half scale, halving the gap every 0.03 s for 20 steps.
 * When remove is called it swaps to the unlock sprite and is thrown off screen in an arc, then
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class ToolLock : MonoBehaviour {
    public Sprite   unlock;
    private SpriteRenderer ren;

    void Start () {
        ren = GetComponent<SpriteRenderer>  ();
        StartCoroutine (appearing ());
    }

    public void remove () {
        StartCoroutine (removing ());
    }

    IEnumerator appearing () {
        Vector2 dest_scale = new Vector2 (0.5f, 0.5f);
        int   steps = 20;

        for (int counter = 0; counter < steps; counter++) {
            ren.transform.localScale = Vector2.Lerp (
                ren.transform.localScale, dest_scale, 0.5f); 
            yield return new WaitForSeconds (0.03f);
        }
        ren.transform.localScale = dest_scale;
    }

    IEnumerator removing () {
        ren.sprite = unlock;

        float vel_x   = Random.Range (-0.35f, 0.35f);
        // Launched faster than a tile, at 0.5–0.7 upward, so it climbs higher before falling.
        float vel_y   = Random.Range ( 0.50f,  0.7f);
        float g       = -0.04f;
        do {
            transform.position += new Vector3 (vel_x, vel_y, -0.01f);
            transform.Rotate (0, 0, 10);
            vel_y += g;
            yield return new WaitForSeconds (0.02f);
        } while (transform.position.y > -9.8f);
        Destroy (gameObject);
    }
}
