/*
 * A power-up that sits in one of the tool slots. init works out the slot position and runs
 * initialization. That coroutine slides the wrapped tool in, shrinks it away with a firework,
 * picks a random tool id capped by the level and grows it back with that sprite; only then can it
 * be tapped. Selecting a tool writes the slot and tool id into PlayController's static fields,
 * which Tile reads, shows a tooltip and starts a repeating pulse. deselect clears all of these
 * and restores the scale. A removed tool takes no more taps. Any tool tap also clears the current
 * tile selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tool : MonoBehaviour {
    public Sprite[]      toolSpr;
    /// <summary>
    /// Replaced by a random pick in initialization.
    /// </summary>
    public int           tool_id;
    public GameObject[]  pinwheel;
    public GameObject    firework;

    private Text          toolTip;
    private SpriteRenderer ren;
    private int          slot_id;
    private Vector3      ref_pos;
    private Vector3      org_scale;

    private bool         selectable;

    void Awake () {
        ren = GetComponent<SpriteRenderer>  ();
        org_scale = transform.localScale;
        selectable = false;
        toolTip = GameObject.Find ("Tooltip/Text").GetComponent<Text> ();
    }

    public void init (int slot_id) {
        float unit = PlayController.t_size;
        this.slot_id = slot_id;
        // Slot 0 sits at x = -5.4 + t_size/2, and each further slot is one t_size to the right. With
        // t_size 1.35, slot 2 is at -5.4 + 0.675 + 2.7 = -2.025. The y is one t_size below -5.4.
        ref_pos = new Vector3 (-5.4f + unit * 0.5f + slot_id * unit,
                               -5.4f - unit * 1.0f, -1.0f);
        // The base scale that pulsing multiplies.
        org_scale = transform.localScale;
        StartCoroutine (initialization ());
    }

    void OnMouseDown () {
        if (GV.state != GV.STATE.play) { return; }
        if (!selectable) { return; }

        int selected_slot_id = PlayController.selected_tool_slot;

        AudioManager.play ("click");
        // Tapping the selected slot deselects it. Tapping another slot first deselects the active
        // tool, so only one tool is active at a time.
        if (selected_slot_id == slot_id) {
            deselect ();
        } else {
            if (selected_slot_id != -1) {
                PlayController.tools [selected_slot_id].GetComponent<Tool> ().deselect ();
            }
            select ();
        }

        // Clears any selected tile so that a tile picked earlier does not carry over into the new
        // tool choice.
        if (Tile.selected_i != -1) {
            PlayController.grid [Tile.selected_i, Tile.selected_j].GetComponent<Tile> ().stop_animation ();
            Tile.selected_i = -1;
            Tile.selected_j = -1;
        }
    }

    IEnumerator initialization () {
        int num_steps = 30;

        // 30 steps, each closing 10% of the gap. About 0.9^30, or 4% of the distance, remains
        // before the snap.
        for (int i = 0; i < num_steps; i++) {
            transform.position = Vector3.Lerp (transform.position, ref_pos, 0.1f);
            yield return new WaitForSeconds (0.02f);
        }
        transform.position = ref_pos;

        Destroy (pinwheel [0]);
        Destroy (pinwheel [1]);
        AudioManager.play ("unwrap");
        Vector3 org_scale = transform.localScale;
        num_steps = 10;
        // Counts i from 10 down to 0, so the scale shrinks from full to zero over 11 frames.
        for (int i = num_steps; i >= 0; i--) {
            transform.localScale = org_scale * i / num_steps;
            yield return new WaitForSeconds (0.02f);
        }
        transform.localScale = Vector3.zero;
        Instantiate (firework, transform.position - new Vector3 (0.0f, 0.0f, 1.0f),
                               Quaternion.Euler (180, 0, 0));

        // Random.Range leaves out its upper bound. Levels 0–4 give only tool 0, levels 5–9 give
        // tools 0–1, levels 10–14 give 0–2, and level 15 and above give 0–3.
        int max_tool_id = 1;
        if      (GV.level < 5)  { max_tool_id = 1; }
        else if (GV.level < 10) { max_tool_id = 2; }
        else if (GV.level < 15) { max_tool_id = 3; } else { max_tool_id = 4; }
        tool_id = Random.Range (0, max_tool_id);
        ren.sprite = toolSpr [tool_id];
        for (int i = 1; i <= num_steps; i++) {
            transform.localScale = org_scale * i / num_steps;
            yield return new WaitForSeconds (0.02f);
        }
        transform.localScale = org_scale;
        // Set only after the reveal, so taps during the animation are ignored.
        selectable = true;
    }

    public void select () {
        PlayController.selected_tool_slot = slot_id;
        PlayController.selected_tool_id   = tool_id;

        switch (tool_id) {
        case 0:
            toolTip.text = "Tap a tile knock it out. The tile cannot be caged.";
            break;
        case 1:
            toolTip.text = "Tap a tile to +1 to it. The tile cannot be 7.";
            break;
        case 2:
            toolTip.text = "Tap a tile to -1 from it. The tile cannot be 1.";
            break;
        case 3:
            toolTip.text = "Tap a tile, then an empty cell, to jump there.";
            break;
        }

        ren.color = new Color (1.0f, 1.0f, 0.0f);
        // Started by name so that deselect can stop it.
        StartCoroutine ("pulsing");
    }

    public void deselect () {
        PlayController.selected_tool_slot = -1;
        PlayController.selected_tool_id   = -1;

        toolTip.text = string.Empty;

        ren.color = new Color (1.0f, 1.0f, 1.0f);
        StopCoroutine ("pulsing");
        transform.localScale = org_scale;
    }

    public void remove () {
        selectable = false;
        deselect ();
        StartCoroutine (removing ());
    }

    IEnumerator pulsing () {
        int   steps = 20;
        float start_scale = 0.8f;
        float end_scale   = 1.2f;
        // Steps of 0.02 per frame from 0.8 up to 1.2 and back, about 20 frames each way. It then
        // restarts itself under the same name, so StopCoroutine("pulsing") ends the chain.
        float scale_step  = (end_scale - start_scale) / steps;

        for (float s  = start_scale; s < end_scale; s += scale_step) {
            transform.localScale = org_scale * s;
            yield return null;
        }

        for (float s  = end_scale; s > start_scale; s -= scale_step) {
            transform.localScale = org_scale * s;
            yield return null;
        }

        transform.localScale = org_scale;
        StartCoroutine ("pulsing");
    }

    IEnumerator removing () {
        // Same thrown-off arc as a closing tile.
        float vel_x   = Random.Range (-0.35f, 0.35f);
        float vel_y   = Random.Range ( 0.3f,  0.5f);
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
