/*
 * Runs one of two slips that take turns in front. The slip named Trivia_slip_front starts with the
 * level title, or "Tutorial" at level 0; the other starts with a random entry from GV.quote. On
 * its turn a slip slides off diagonally, loads a new quote and comes back to its start point at
 * the back depth. When its turn comes, show brings it forward, and order sets which slip moves
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuoteStreamer : MonoBehaviour {
    public Text     txtbox;
    /// <summary>
    /// 0 leaves first; any other value is brought forward first.
    /// </summary>
    public int      order;
    
    private Vector3 ref_pos;
    /// <summary>
    /// Starts at -1 so the first pick may be any quote.
    /// </summary>
    private int     quote_id = -1;
    private float   duration;
    private float   show_lag;

    void Start () {
        ref_pos = transform.position;
        txtbox.color = new Color (1, 1, 1);
        duration = 15.0f;
        show_lag = 1.0f;

        if (gameObject.name == "Trivia_slip_front") {
            if (GV.level == 0) {
                txtbox.text = "Tutorial";
            } else {
                txtbox.text = "Level " + (GV.level + 1).ToString ();
            }
        } else {
            new_quote ();
        }

        StartCoroutine (anime ());
    }


    void show () {
        // show parks the slip at z 0.8 and leaving parks it at z 0.9, so the two slips swap depth.
        ref_pos.z = 0.8f;
        transform.position = ref_pos;
    }

    IEnumerator anime () {
        yield return new WaitForSeconds (duration);

        while (true) {
            // With duration 15 and show_lag 1, the order-0 slip leaves at 15 s and 45 s and is
            // shown at 31 s. The other slip is shown at 16 s and 46 s and leaves at 30 s. Each
            // cycle lasts 30 s.
            if (order == 0) {
                StartCoroutine (leaving ());
                yield return new WaitForSeconds (duration + show_lag);
                show ();
                yield return new WaitForSeconds (duration - show_lag);
            } else {
                yield return new WaitForSeconds (show_lag);
                show ();

                yield return new WaitForSeconds (duration - show_lag);
                StartCoroutine (leaving ());
                yield return new WaitForSeconds (duration);
            }
        }
    }

    void new_quote () {
        int next_id;
        // Draws again until the pick differs from the current quote, so the same quote never shows
        // twice in a row.
        do {
            next_id = Random.Range (0, GV.quote.Count);
        } while (next_id == quote_id);
        quote_id = next_id;
        txtbox.text = GV.quote [quote_id];
    }

    IEnumerator leaving () {
        Vector3 dest_pos = ref_pos + new Vector3 (2.85f, 2.85f, 0.0f);

        int num_steps = 100;
        // 100 frames, each closing 10% of the gap, so the slip ends almost exactly 2.85 right and
        // 2.85 up from its start.
        for (int i = 0; i < num_steps; i++) {
            transform.position =Vector3.Lerp (transform.position, dest_pos, 0.1f);
            yield return null;
        }

        new_quote ();

        // Waits 2 s, then snaps back to the start position at the back depth.
        yield return new WaitForSeconds (2.0f * show_lag);
        ref_pos.z = 0.9f;
        transform.position = ref_pos;
    }
}
