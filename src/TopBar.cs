/*
 * Shows the score and the move, seven and unlock counts from GV every frame, adding "/target"
 * wherever a target is above zero. setup tints the icons and score text yellow for each goal with
 * a target. The shown score counts up toward GV.score instead of jumping to it, and the three
 * icons pulse one after another without end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TopBar : MonoBehaviour {
    public GameObject       moveIcon;
    public GameObject       sevenIcon;
    public GameObject       unlockedIcon;
    public Text             scoreTxt;
    public Text             moveTxt;
    public Text             sevenTxt;
    public Text             unlockedTxt;

    /// <summary>
    /// The shown score, which trails GV.score.
    /// </summary>
    private int             local_score;
    private Vector3         org_scale;
    private Color           yellow;

    void Start () {
        local_score = 0;
        // The move icon's scale is the base for all three icons, so they are assumed to share one
        // scale.
        org_scale   = moveIcon.transform.localScale;
        yellow      = new Color (1.0f, 1.0f, 0.0f);
        StartCoroutine (anime_schedule ());
    }

    void Update () {
        moveTxt.text    = GV.num_moves.ToString ();
        sevenTxt.text   = GV.num_sevens.ToString ();
        unlockedTxt.text = GV.num_unlocks.ToString ();

        if (GV.tgt_moves > 0) {
            moveTxt.text += "/" + GV.tgt_moves.ToString ();
        }
        if (GV.tgt_sevens > 0) {
            sevenTxt.text += "/" + GV.tgt_sevens.ToString ();
        }
        if (GV.tgt_unlocks > 0) {
            unlockedTxt.text += "/" + GV.tgt_unlocks.ToString ();
        }

        // Rises by 10 per frame while more than 10 behind, then by 1. Going from 0 to 25 shows 10,
        // 20, 21 and so on up to 25 over 7 frames. It only ever rises, so a lower GV.score leaves
        // it as it is.
        if (local_score < GV.score) {
            if (GV.score - local_score > 10) {
                local_score += 10;
            } else {
                local_score += 1;
            }
        }
        scoreTxt.text = local_score.ToString ();
        if (GV.tgt_score > 0) {
            scoreTxt.text += "/" + GV.tgt_score.ToString ();
        }
    }

    public void setup () {
        if (GV.tgt_score > 0) {
            scoreTxt.color = yellow;
        }
        if (GV.tgt_moves > 0) {
            moveIcon.GetComponent<SpriteRenderer> ().color = yellow;
        }
        if (GV.tgt_sevens > 0) {
            sevenIcon.GetComponent<SpriteRenderer> ().color = yellow;
        }
        if (GV.tgt_unlocks > 0) {
            unlockedIcon.GetComponent<SpriteRenderer>().color = yellow;
        }
    }

    IEnumerator anime_schedule () {
        while (true) {
            // Yielding on each StartCoroutine waits for that pulse to finish, so only one icon
            // pulses at a time.
            yield return StartCoroutine (anime (moveIcon));
            yield return StartCoroutine (anime (sevenIcon));
            yield return StartCoroutine (anime (unlockedIcon));
        }
    }

    IEnumerator anime (GameObject obj) {
        int   steps       = 20;
        float start_scale = 1.0f;
        float end_scale   = 1.4f;
        // Steps of 0.02 per frame from 1.0 up to 1.4 and back, about 20 frames each way.
        float scale_step  = (end_scale - start_scale) / steps;

        for (float s  = start_scale; s < end_scale; s += scale_step) {
            obj.transform.localScale = org_scale * s;
            yield return null;
        }

        for (float s  = end_scale; s > start_scale; s -= scale_step) {
            obj.transform.localScale = org_scale * s;
            yield return null;
        }

        obj.transform.localScale = org_scale;
    }
}
