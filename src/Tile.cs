/*
 * Runs one grid tile on screen. setup places it at a cell and plays the opening, which scales it
 * in, steps through its sprites and adds a cage when the tile is locked. bump, the selection glow,
 * dance and close each run their own coroutine. Two state strings decide which calls take effect:
 * open_state tracks opening, opened, animation and closing, and bump_state tracks whether a bump is
 * running. The selected cell is kept in static fields shared by every tile and by Tool, so only
 * one tile glows at a time. Taps made while a tool is active go to PlayController through
 * apply_tool.
 */
using UnityEngine;
using System.Collections;

public class Tile : MonoBehaviour {
    public Sprite[]    tileSprite;
    public int         col_id;
    public GameObject  cagePrefab;

    [HideInInspector] public int    sprite_id;
    /// <summary>
    /// Takes the values "opening", "opened", "animation" and "closing"; taps are ignored while it
    /// is "opening" or "closing".
    /// </summary>
    [HideInInspector] public string open_state;
    /// <summary>
    /// "in-position" or "bumped"; a bump is only accepted in "in-position".
    /// </summary>
    [HideInInspector] public string bump_state;
    [HideInInspector] public int    idx_i;
    [HideInInspector] public int    idx_j;
    /// <summary>
    /// Locked tiles get a cage and ignore bumps, taps and dance. Closing one counts an unlock.
    /// </summary>
    [HideInInspector] public bool   is_locked;

    private PlayController  PlayC;
    private SpriteRenderer  ren;
    private GameObject      cageObj;
    /// <summary>
    /// Rest position set by setup; every bump frame offsets from it and ends by snapping back to
    /// it.
    /// </summary>
    private float           ref_x;
    private float           ref_y;
    private float           anime_rate;

    /// <summary>
    /// Row and column of the one selected tile, or -1 when none is selected. Tool also reads and
    /// clears them.
    /// </summary>
    public  static   int    selected_i;
    public  static   int    selected_j;

    void Awake () {
        PlayC      = GameObject.Find ("Play Controller").GetComponent<PlayController>  ();
        open_state = "opening";
        bump_state = "in-position";
        sprite_id  = 0;
        ren        = GetComponent<SpriteRenderer>   ();
        ren.sprite = tileSprite [sprite_id];
        // Starts at zero scale so the opening coroutine can grow it.
        ren.transform.localScale = new Vector2 (0, 0);
        anime_rate = 0.04f;
        // Every tile created clears the shared selection.
        selected_i = -1;
        selected_j = -1;
    }

    public void close () {
        StartCoroutine (closing ());
    }

    public void setup (int idx_i, int idx_j, bool is_locked) {
        this.is_locked = is_locked;
        this.idx_i     = idx_i;
        this.idx_j     = idx_j;

        // cell_x is indexed by the column idx_j and cell_y by the row idx_i.
        ref_x = PlayController.cell_x [idx_j];
        ref_y = PlayController.cell_y [idx_i];
        transform.position = new Vector3 (ref_x, ref_y, transform.position.z);
        if (col_id != 7) {
            AudioManager.play ("pop"); 
        }

        // A tile that is already opened is only moved, and the opening is not replayed.
        if (open_state != "opened") {
            StartCoroutine (opening ());
        }
    }

    public void bump (int bump_dir) {
        if (bump_state != "in-position") { return; }
        if (col_id == 7) { return; }
        if (is_locked) { return; }

        bump_state = "bumped";
        StartCoroutine (bumping (bump_dir));
    }

    void OnMouseDown () {
        if (GV.state != GV.STATE.play) { return; }
        if (open_state == "opening") { return; }
        if (open_state == "closing") { return; }
        if (col_id == 7) { return; }
        if (is_locked) { return; }

        // Tool 3 is not applied on tap. It only selects the tile, the same as with no tool; its
        // tooltip says an empty cell is tapped next.
        if (PlayController.selected_tool_id != -1) {
            if (PlayController.selected_tool_id != 3) {
                apply_tool (idx_i, idx_j);
            } else {
                AudioManager.play ("click");
                // Tapping the selected tile again clears the selection. Tapping another tile first
                // stops the glow on the previously selected one.
                if (selected_i == idx_i && selected_j == idx_j) {
                    stop_animation ();
                    selected_i = -1;
                    selected_j = -1;
                } else {
                    if (selected_i != -1) {
                        PlayController.grid[selected_i, selected_j].GetComponent<Tile>().stop_animation ();
                    }

                    selected_i = idx_i;
                    selected_j = idx_j;
                    start_animation ();
                }
            }
        } else {
            AudioManager.play ("click");
            if (selected_i == idx_i && selected_j == idx_j) {
                stop_animation ();
                selected_i = -1;
                selected_j = -1;
            } else {
                if (selected_i != -1) {
                    PlayController.grid[selected_i, selected_j].GetComponent<Tile>().stop_animation ();
                }

                selected_i = idx_i;
                selected_j = idx_j;
                start_animation ();
            }
        }
    }
    
    /// <summary>
    /// Tool ids here are 0 remove, 1 add one and 2 subtract one.
    /// </summary>
    void apply_tool (int idx_i, int idx_j) {
        switch (PlayController.selected_tool_id) {
        // remove tile
        case 0:
            AudioManager.play ("hammer");
            close ();
            PlayC.remove_tile (col_id, idx_i, idx_j);
            break;
        // +1
        case 1:
            // Refused at col_id 6 or above. The early return also skips consume_active_tool, so
            // the tool is kept.
            if (col_id >= 6) { return; }
            AudioManager.play ("others");
            // The shared selection is pointed at this tile before change_tile_val, which is given
            // only the delta.
            selected_i = idx_i;
            selected_j = idx_j;
            PlayC.change_tile_val (1);
            break;
        // -1
        case 2:
            // Refused at col_id 0; the tool is again kept.
            if (col_id == 0) { return; }
            AudioManager.play ("others");
            selected_i = idx_i;
            selected_j = idx_j;
            PlayC.change_tile_val (-1);
            break;
        }

        PlayC.consume_active_tool (); 
    }

    public void start_animation () {
        if (open_state != "opened") { return; }
        open_state = "animation";
        // Started by name so that StopCoroutine("animating") can halt it.
        StartCoroutine ("animating");
    }

    public void stop_animation () {
        if (open_state != "animation") { return; }
        StopCoroutine ("animating");
        // Restores sprite 4, the frame each glow cycle starts from.
        ren.sprite = tileSprite [4];
        open_state = "opened";
    }

    /// <summary>
    /// Ping-pongs sprites 4 down to 0 and back up to 4 at 0.04 s per frame, so one cycle is 10
    /// frames, about 0.4 s. The array needs at least 5 sprites.
    /// </summary>
    IEnumerator animating () {
        while (true) {
            int id = 4;
            while (id >= 0) {
                ren.sprite = tileSprite [id];
                yield return new WaitForSeconds (anime_rate);
                id--;
            }

            id = 0;
            while (id <= 4) {
                ren.sprite = tileSprite [id];
                yield return new WaitForSeconds (anime_rate);
                id++;
            }
        }
    }

    IEnumerator opening () {
        int  steps = 3;

        open_state = "opening";
        Vector2 dest_scale = new Vector2 (0.675f, 0.675f);

        // Each step halves the gap to 0.675: 0 to 0.3375, then 0.50625, then 0.590625. The scale
        // is then snapped to 0.675.
        for (int counter = 0; counter < steps; counter++) {
            ren.transform.localScale = Vector2.Lerp (
                ren.transform.localScale, dest_scale, 0.5f); 
            yield return new WaitForSeconds (anime_rate);
        }
        ren.transform.localScale = dest_scale;

        for (int id = 1; id < tileSprite.Length; id++) {
            ren.sprite = tileSprite [id];
            yield return new WaitForSeconds (anime_rate);
        }

        // The cage is only created here, once the opening has finished.
        if (is_locked) {
            cageObj = Instantiate (cagePrefab,
                transform.position - new Vector3(0, 0, 0.1f),
                Quaternion.identity) as GameObject;
        }

        open_state = "opened";
    }

    IEnumerator closing () {
        open_state = "closing";
        if (is_locked) {
            // A locked tile removes its cage and adds one to GV.num_unlocks as it starts to fly
            // off.
            cageObj.GetComponent<Cage> ().remove ();
            GV.num_unlocks++;
        }

        // Thrown in an arc. It gets a random sideways speed and an upward speed, and gravity takes
        // 0.04 from the upward speed every 0.02 s. With vel_y 0.4 it peaks after 10 steps. It is
        // destroyed once below y -9.8, and z drops 0.01 per step.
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

    IEnumerator bumping (int bump_dir) {
        // Offsets from the rest position, not added up: out to 0.4 and back over 5 frames, about
        // 0.2 s.
        float[] disp = new float[] {0.2f, 0.3f, 0.4f, 0.3f, 0.2f};

        float z      = transform.position.z;

        for (int i = 0; i < disp.Length; i++) {
            // 0 up, 1 down, 2 left, 3 right. Any other value leaves the tile still and just waits
            // out the frames.
            switch (bump_dir) {
            // up
            case 0:
                transform.position = new Vector3 (ref_x, ref_y + disp[i], z);
                break;
            // down
            case 1:
                transform.position = new Vector3 (ref_x, ref_y - disp[i], z);
                break;
            // left
            case 2:
                transform.position = new Vector3 (ref_x - disp[i], ref_y, z);
                break;
            // right
            case 3:
                transform.position = new Vector3 (ref_x + disp[i], ref_y, z);
                break;
            }

            yield return new WaitForSeconds (anime_rate);
        } 
        transform.position = new Vector3 (ref_x, ref_y, z);
        // Only now can the tile be bumped again.
        bump_state = "in-position";
    }

    /// <summary>
    /// Starts two endless coroutines that nothing in this class stops.
    /// </summary>
    public void dance () {
        if (col_id == 7) { return; }
        if (is_locked) { return; }
        StartCoroutine (spin    ());
        StartCoroutine (flutter ());
    }

    IEnumerator spin () {
        while (true) {
            // Tiles whose row plus column is odd turn 20 degrees per frame one way and the rest
            // turn the other way, so neighbours spin in opposite directions.
            if ((idx_i + idx_j) % 2 == 1) {
                transform.Rotate (0, 0, 20);
            } else {
                transform.Rotate (0, 0, -20);
            }
            yield return null;
        }
    }

    IEnumerator flutter () {
        while (true) {
            // Goes from sprite 1 up to the last sprite, then back down to sprite 0, and repeats.
            for (int id = 1; id < tileSprite.Length; id++) {
                ren.sprite = tileSprite [id];
                yield return new WaitForSeconds (anime_rate);
            }

            for (int id = tileSprite.Length - 1; id >= 0; id--) {
                ren.sprite = tileSprite [id];
                yield return new WaitForSeconds (anime_rate);
            }
        }
    }
}
