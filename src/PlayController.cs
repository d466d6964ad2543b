using UnityEngine;
using System.Collections;

public class PlayController : MonoBehaviour {

	// Prefab to show the text 'Blast!'
	public GameObject text_blast;

	// Panel to show for 'Game Over'
	public GameObject gameoverPanel;

	public GameObject tutorial;

	// Panel to show for Goal
	public GameObject goalPanel;

	// Reference to the top panel
	public GameObject topBar;

	// Different Tiles
	public GameObject[] tileObj;

	// Trail prefab for movement animation
	public GameObject trail;

	// Prefabs
	public GameObject toolPrefab;
	public GameObject lockPrefab;

	public static int num_rows;
	public static int num_cols;
	public static float t_size;
	public static float x_off;
	public static float y_off;

	// (x,y) coordinate of the cells
	public static float[] cell_x;
	public static float[] cell_y;

	// Grid
	public static GameObject[,] grid;

	// Number of filled cells
	public static int filled_cells;
	// Total number of cells
	public static int total_cells;

	// Number of times combo for blast
	public static int num_chains;

	// Needed only for A* algorithm implementation
	// Both have same dimension as grid
	// path_grid is just for tiles that are being moved,
	// 	tiles that are just standing there, will have -1
	// fuse_grid is for those tiles which are just standing there,
	// 	tiles that are being moved, will have 0
	private int[,] path_grid;
	private int[,] fuse_grid;
	private int total_fuse;

	// Tools
	public static GameObject[] tools;

	// Number of tools which are available to use
	public static int num_tools;

	// Selected tool
	public static int selected_tool_slot;
	public static int selected_tool_id;

	// Use this for initialization
	void Start () {
		AudioManager.music ("");
        num_rows = 8;
        num_cols = 8;
        t_size = 1.35f;
		x_off = -(num_cols / 2f - 0.5f) * t_size;
		y_off = (num_rows / 2f - 1f) * t_size;

		total_cells = num_rows * num_cols;
		filled_cells = 0;

		cell_x = new float[num_cols];
		cell_y = new float[num_rows];

		for (int i = 0; i < num_rows; i++) {
			cell_y[i] = y_off - i * t_size;
		}

		for (int i = 0; i < num_cols; i++) {
			cell_x[i] = x_off + i * t_size;
		}

		// Initialize grid
		grid = new GameObject[num_rows, num_cols];
		for (int i = 0; i < num_rows; i++) {
			for (int j = 0; j < num_cols; j++) {
				grid [i, j] = null;
			}
		}

		GV.score = 0;
		GV.num_moves = 0;
		GV.num_sevens = 0;
		GV.num_unlocks = 0;
		GV.curr_max_combo = 0;

		// Saved for the Continue button
		EncryptedPlayerPrefs.SetInt ("level", GV.level);

		GV.state = GV.STATE.paused;

		// Endless mode starts with random tiles
		if (GV.level == GV.max_level + 1) {
			StartCoroutine (random_grid ());
		} else {
			// Setup grid for current level
			StartCoroutine (setup_grid ());
		}

		path_grid = new int[num_rows, num_cols];
		fuse_grid = new int[num_rows, num_cols];

		tools = new GameObject[8];
		num_tools = 3;
		selected_tool_slot = -1;
        selected_tool_id = -1;

		// Instantiate Locks
		for (int i = num_tools; i < 8; i++) {
			Vector3 pos = new Vector3 (x_off + t_size * i, y_off - num_rows * t_size, -1);
			tools [i] = Instantiate (lockPrefab, pos, Quaternion.identity) as GameObject;
		}
	}

	// Update is called once per frame
	void Update () {
		if (GV.state != GV.STATE.play) {
			return;
		}

		// Come out if no tile is selected
		if (Tile.selected_i == -1) {
            return;
        }

		if (Input.GetMouseButtonUp (0)) {
			// Find coordinates of grid for the cursor
			float t_size_px = Screen.height/19.2f * t_size;
			// Find coordinates with respect to center of the screen in terms of tile-size units
			float x = (Input.mousePosition.x - Screen.width / 2f) / t_size_px;
			float y = -(Input.mousePosition.y - Screen.height / 2f)  / t_size_px;
			int idx_j = Mathf.RoundToInt (x + num_cols / 2f - 0.5f);
			int idx_i = Mathf.RoundToInt (y + num_rows / 2f - 1f);

			// Is the cursor in the field
			if (idx_i < 0 || idx_i > num_rows - 1) {
				return;
			}

			// Is the cursor in the field
			if (idx_j < 0 || idx_j > num_cols - 1) {
				return;
			}

			// Is the selected cell empty
			if (grid [idx_i, idx_j] != null) {
				return;
			}

			// Jump if jump-tool is selected
			if (selected_tool_id == 3) {
				add_move ();
				StartCoroutine (jump_process (idx_i, idx_j));
			}
			// Otherwise slide
			else {
				StartCoroutine (slide_process (idx_i, idx_j));
			}
		}
	}

	IEnumerator slide_process(int dest_i, int dest_j) {
		// Start animating ...
		GV.state = GV.STATE.animating;

		// Try to find path with A* search
		yield return StartCoroutine (Astar_path (dest_i, dest_j));

		// If there is no such path
		// set back state to non-animating
		if (path_grid [Tile.selected_i, Tile.selected_j] == total_cells + 1) {
			GV.state = GV.STATE.play;
			yield break;
		}
		add_move ();

		// Move the tile from source to destination
		yield return StartCoroutine (move_tile (dest_i, dest_j));

		// Blast if necessary
		num_chains = 0;
		yield return StartCoroutine (fusion (dest_i, dest_j));

		// Calculates how many new tiles should be added
		int more_tiles = calc_more_tiles();

		// Tutorial
		if (GV.level == 0 && GV.num_moves <= 2) {
			yield return StartCoroutine (add_tile_tutorial ());
		} else {
			for (int i = 0; i < more_tiles; i++) {
				num_chains = 0;
				if (add_tile (4, out dest_i, out dest_j)) {
					yield return new WaitForSeconds (0.5f);
					yield return StartCoroutine (fusion (dest_i, dest_j));
				} else {
					break;
				}
			}
		}

		check_gameover ();
	}

	IEnumerator jump_process(int dest_i, int dest_j) {
		// Start animating ...
		GV.state = GV.STATE.animating;

		// Selected tile
		GameObject obj = grid [Tile.selected_i, Tile.selected_j];

		// Stop its animation
		obj.GetComponent<Tile>().stop_animation();

		// Remove used tool
		consume_active_tool ();

		Vector3 lift = new Vector3 (0, 0, -1);
		Vector3 dest = new Vector3 (cell_x [dest_j], cell_y [dest_i], obj.transform.position.z);

		// Lift the tiles above
		obj.transform.position = obj.transform.position + lift;
		dest = dest + lift;

		// Sound effect
		AudioManager.play ("others");

		// Animating speed
		int num_steps = 20;
		for (int i = 0; i < num_steps; i++) {
			obj.transform.position = Vector3.Lerp (obj.transform.position, dest, 0.25f);
			yield return new WaitForSeconds (0.03f);
		}

		obj.transform.position = dest - lift;

		// Update grid
		grid [Tile.selected_i, Tile.selected_j] = null;
		grid [dest_i, dest_j] = obj;
		obj.GetComponent<Tile>().setup (dest_i, dest_j, false);

		// Deselect
		Tile.selected_i = Tile.selected_j = -1;

		yield return new WaitForSeconds (0.5f);

		// Fusion
		num_chains = 0;
		yield return StartCoroutine (fusion (dest_i, dest_j));

		check_gameover ();
	}

	// Calculate shortest path
	IEnumerator Astar_path(int dest_i, int dest_j) {
		// Initialize values
		for (int i = 0; i < num_rows; i++) {
			for (int j = 0; j < num_cols; j++) {
				if (i == dest_i && j == dest_j) {
					path_grid [i, j] = 0;
				}
				else if (i == Tile.selected_i && j == Tile.selected_j) {
					path_grid [i, j] = total_cells + 1;
				}
				else if (grid [i, j] != null) {
					path_grid [i, j] = -1;
				} else {
					path_grid [i, j] = total_cells + 1;
				}
			}
		}

		bool changed;
		do {
			changed = false;

			// Check column constraint
			for (int j = 0; j < num_cols; j++) {
				for (int i = num_rows-2; i >= 0; i--) {
					if (path_grid [i, j] != -1 && path_grid [i+1, j] != -1 && path_grid [i, j] > path_grid [i+1, j] + 1) {
						changed = true;
						path_grid [i, j] = path_grid [i+1, j] + 1;
					}
				}
			}

			for (int j = 0; j < num_cols; j++) {
				for (int i = 1; i < num_rows; i++) {
					if (path_grid [i, j] != -1 && path_grid [i-1, j] != -1 && path_grid [i, j] > path_grid [i-1, j] + 1) {
						changed = true;
						path_grid [i, j] = path_grid [i-1, j] + 1;
					}
				}
			}

			// Check row constraint
			for (int i = 0; i < num_rows; i++) {
				for (int j = num_cols-2; j >= 0; j--) {
					if (path_grid [i, j] != -1 && path_grid [i, j+1] != -1 && path_grid [i, j] > path_grid [i, j+1] + 1) {
						changed = true;
						path_grid [i, j] = path_grid [i, j+1] + 1;
					}
				}
			}

			for (int i = 0; i < num_rows; i++) {
				for (int j = 1; j < num_cols; j++) {
					if (path_grid [i, j] != -1 && path_grid [i, j-1] != -1 && path_grid [i, j] > path_grid [i, j-1] + 1) {
						changed = true;
						path_grid [i, j] = path_grid [i, j-1] + 1;
					}
				}
			}

			yield return null;

		} while (changed);
	}

	// Move tile
	IEnumerator move_tile(int dest_i, int dest_j) {
		int curr_i = Tile.selected_i, curr_j = Tile.selected_j;
		int next_i = curr_i, next_j = curr_j;
		GameObject obj = grid [curr_i, curr_j];
		obj.GetComponent<Tile>().stop_animation();
		grid [curr_i, curr_j] = null;
		int col_id = obj.GetComponent<Tile>().col_id;

		// Sound effect
		AudioManager.play ("slide");

		do {
			// Nudge up/ down/ left/ right tiles
			nudge (curr_i, curr_j);

			// Create a trail
			GameObject temp = Instantiate (trail, obj.transform.position, Quaternion.identity) as GameObject;
			temp.GetComponent<Trail> ().setup (col_id);

			// Find next cell
			find_next_cell (curr_i, curr_j, out next_i, out next_j);

			// Animate movement
			Vector3 dest = new Vector3 (cell_x [next_j], cell_y [next_i], obj.transform.position.z);
			for (int i = 0; i < 3; i++) {
                // Use lerp which is probably fastest way
				obj.transform.position = Vector3.Lerp (obj.transform.position, dest, 0.5f);
				yield return null;
			}

			curr_i = next_i;
			curr_j = next_j;

		} while (curr_i != dest_i || curr_j != dest_j);

		grid [curr_i, curr_j] = obj;
		obj.GetComponent<Tile>().setup (curr_i, curr_j, false);

		// Deselect
		Tile.selected_i = Tile.selected_j = -1;

		yield return new WaitForSeconds (0.25f);
	}

	// Blast and create next tiles
	IEnumerator fusion(int idx_i, int idx_j) {
		do {
			int col_id = grid [idx_i, idx_j].GetComponent<Tile>().col_id;
			// If the tile has the highest id
			// cannot blast more
			if (col_id == 6) {
				yield break;
			}

			// Initialize fusion grid
			for (int i = 0; i < num_rows; i++) {
				for (int j = 0; j < num_cols; j++) {
					fuse_grid [i, j] = 0;
				}
			}

			total_fuse = 0;

			// This function will count number of adjacent tiles with
			//  same column ID
			check_fusion (col_id, idx_i, idx_j);

			// Merge if we find at least 3 tiles of same id
			if (total_fuse >= 3) {
				num_chains++;

				// Sound effect
				AudioManager.play ("jump");

				for (int i = 0; i < num_rows; i++) {
					for (int j = 0; j < num_cols; j++) {
						// If adjacent of same id
						if (fuse_grid [i, j] == 1) {
							// Remove
							grid [i, j].GetComponent<Tile> ().close ();
							grid [i, j] = null;
							filled_cells--;
						}
					}
				}

				// Increase score and blast the tile
				int temp = total_fuse * (col_id + 1);

				// Bonus for combo blast
				GV.score += num_chains * temp * temp;

				if (num_chains >= 2) {
					GameObject combo_text = Instantiate (text_blast) as GameObject;
					combo_text.GetComponent<TextMesh> ().text = "Combo x" + num_chains;
					if (num_chains > GV.curr_max_combo) {
						GV.curr_max_combo = num_chains;
					}
				}

				if (total_fuse >= 4 || num_chains >= 2) {
					add_tool (idx_i, idx_j);
				}

				// Wait
				yield return new WaitForSeconds (0.1f);

				// Add next tile with next id
				add_tile_at (col_id + 1, idx_i, idx_j);

				yield return new WaitForSeconds (0.5f);
			} else {
				break;
			}
		} while (total_fuse >= 3);
	}

	// Change the value of the tile
	public void change_tile_val(int inc) {
		GV.state = GV.STATE.animating;

		StartCoroutine (change_tile_val_process(inc));
	}

	private IEnumerator change_tile_val_process(int inc) {
		int i = Tile.selected_i, j = Tile.selected_j;

        int id = grid[i, j].GetComponent<Tile>().col_id;
		add_move ();

		// Decrease the number of sevens
		if (id == 6 && inc == -1) {
			GV.num_sevens--;
		}

		// Blast the tile
		grid[i, j].GetComponent<Tile>().close();
		grid[i, j] = null;
		filled_cells--;

		yield return new WaitForSeconds (0.1f);

		// Add new tile with next id
        add_tile_at(id + inc, i, j);

        yield return new WaitForSeconds (0.5f);

        num_chains = 0;

        // Fusion
        yield return StartCoroutine(fusion(i, j));

		check_gameover ();
	}

	// Consume the tool
	public void consume_active_tool() {
		int slot = selected_tool_slot;
		tools [slot].GetComponent<Tool> ().remove ();
		tools [slot] = null;
	}

	// If a tile is moved, increase/ decrease by 1
	// the column-ID of the cell in the adjacent
	// up, down, left, right directions
	void nudge(int curr_i, int curr_j) {
		// Up
		int tmp_i = curr_i - 1, tmp_j = curr_j;
		if (tmp_i >= 0 && grid[tmp_i, tmp_j] != null) {
			grid [tmp_i, tmp_j].GetComponent<Tile>().bump(0);
		}

		// Down
		tmp_i = curr_i + 1;
		tmp_j = curr_j;
		if (tmp_i < num_rows && grid[tmp_i, tmp_j] != null) {
			grid [tmp_i, tmp_j].GetComponent<Tile>().bump(1);
		}

		// Left
		tmp_i = curr_i;
		tmp_j = curr_j - 1;
		if (tmp_j >= 0 && grid[tmp_i, tmp_j] != null) {
			grid [tmp_i, tmp_j].GetComponent<Tile>().bump(2);
		}

		// Right
		tmp_i = curr_i;
		tmp_j = curr_j + 1;
		if (tmp_j < num_cols && grid[tmp_i, tmp_j] != null) {
			grid [tmp_i, tmp_j].GetComponent<Tile>().bump(3);
		}
	}

	// Recursively and depth-first search
	// for 3 or more cells which are adjacent and 
	// have same column ID
	void check_fusion(int col_id, int idx_i, int idx_j) {
		// Is the cell inside the grid
		if (idx_i < 0 ) {
			return;
		}
		if (idx_j < 0 ) {
			return;
		}
		if (idx_i >= num_rows) {
			return;
		}
		if (idx_j >= num_cols) {
			return;
		}

		// Is the cell empty
		if (grid [idx_i, idx_j] == null) {
			return;
		}

		// Is the cell visited
		if (fuse_grid [idx_i, idx_j] != 0) {
			return;
		}

		// Is the cell column ID is such that we are looking for
		if (grid [idx_i, idx_j].GetComponent<Tile>().col_id != col_id) {
			return;
		}
			
		fuse_grid [idx_i, idx_j] = 1;
		total_fuse++;

		// Recursively call on adjacent cells
		check_fusion (col_id, idx_i, idx_j-1);
		check_fusion (col_id, idx_i, idx_j+1);
		check_fusion (col_id, idx_i-1, idx_j);
		check_fusion (col_id, idx_i+1, idx_j);
	}

	// Input: current cell index
	// Output: next cell in the path from source to destination of the tile
	void find_next_cell(int curr_i, int curr_j, out int next_i, out int next_j) {
		int v = path_grid[curr_i, curr_j] - 1;

		// Up
		next_i = curr_i - 1; next_j = curr_j;
		if (next_i >= 0 && path_grid [next_i, next_j] == v) {
			return;
		}

		// Down
		next_i = curr_i + 1; next_j = curr_j;
		if (next_i < num_rows && path_grid [next_i, next_j] == v) {
			return;
		}

		// Left
		next_i = curr_i; next_j = curr_j - 1;
		if (next_j >= 0 && path_grid [next_i, next_j] == v) {
			return;
		}

		// Right
		next_i = curr_i; next_j = curr_j + 1;
		if (next_j < num_cols && path_grid [next_i, next_j] == v) {
			return;
		}
	}

    // Depending on the level or the number of moves
    // the number of new tiles will increase
	int calc_more_tiles() {
		if (GV.level == GV.max_level + 1) {
			if (GV.num_moves >= 80) {
				return 6;
			} else if (GV.num_moves >= 50) {
				return 5;
			} else if (GV.num_moves >= 20) {
				return 4;
			} else {
				return 3;
			}
		} else {
			if (GV.num_moves >= 100) {
				return 5;
			} else if (GV.num_moves >= 50) {
				return 4;
			} else if (GV.num_moves >= 10) {
				return 3;
			} else {
				return 2;
			}
		}
	}

	// Add a new tile with id 0 to max_id at a empty cell and returns the idx
	// The cell is chosen randomly
	bool add_tile(int max_id, out int idx_i, out int idx_j) {
		idx_i = idx_j = -1;

		if (filled_cells == total_cells) {
			return false;
		}

		// Get a empty cell randomly
		int temp = Random.Range (0, total_cells) - 1;
		do {
			temp = (temp + 1) % total_cells;
			idx_i = temp / num_cols;
			idx_j = temp % num_cols;
		} while (grid [idx_i, idx_j] != null);

		int id = Random.Range (0, max_id);

		// Instantiate a new tile
		GameObject obj = Instantiate (tileObj [id]) as GameObject;
		obj.GetComponent<Tile>().setup(idx_i, idx_j, new_tile_lock_state());

		// Update grid
		grid [idx_i, idx_j] = obj;
		filled_cells++;

		return true;
	}

	// Add a new tile of id "id" at the position (idx_i, idx_j)
	void add_tile_at(int id, int idx_i, int idx_j) {
		// Board full
		if (filled_cells == total_cells) {
			return;
		}

		// Instantiate a new tile
		GameObject obj = Instantiate (tileObj [id]) as GameObject;
		obj.GetComponent<Tile>().setup(idx_i, idx_j, false);

		// Update grid
		grid [idx_i, idx_j] = obj;
		filled_cells++;

		// Keep track of the number of sevens added
		if (id == 6) {
			GV.num_sevens++;
		}
	}

	// Gameplay for first moves of tutorial
	IEnumerator add_tile_tutorial() {
		if (GV.num_moves == 1) {
			add_tile_at (1, 1, 5);
			yield return new WaitForSeconds (0.3f);

			add_tile_at (1, 2, 6);
			yield return new WaitForSeconds (0.3f);
		} else if (GV.num_moves == 2) {
			add_tile_at (2, 4, 2);
			yield return new WaitForSeconds (0.3f);

			add_tile_at (2, 3, 3);
			yield return new WaitForSeconds (0.3f);

			add_tile_at (2, 4, 4);
			yield return new WaitForSeconds (0.3f);
		}
	}

	// Whether to lock a new tile 
	bool new_tile_lock_state() {
		int num = 1;
		if (GV.num_moves > 100) {
			num = Random.Range (0, 8);
		} else if (GV.num_moves > 50) {
			num = Random.Range (0, 16);
		}

		if (num == 0) {
			return true;
		} else {
			return false;
		}
	}

	// Remove a tile from grid as it is blasted
	public void remove_tile(int id, int idx_i, int idx_j) {
		grid[idx_i, idx_j] = null;
		filled_cells--;
		if (id == 6) {
			GV.num_sevens--;
		}

		add_move ();

		check_gameover ();
	}

	// Add a new tool to the top bar
	void add_tool(int idx_i, int idx_j) {
		// Find the first empty slot
		int slot = -1;
		for (int i = 0; i < num_tools; i++) {
			if (tools[i] == null) {
				slot = i;
				break;
			}
		}

		// Instantiate
		GameObject obj = Instantiate (toolPrefab, new Vector3 (cell_x [idx_j], cell_y [idx_i], -1), Quaternion.identity) as GameObject;

		if (slot != -1) {
			tools [slot] = obj;
			obj.GetComponent<Tool> ().init (slot);
		} else {
            obj.GetComponent<Tool>().remove();
		}
	}

	// Keep track of the number of moves
	void add_move() {
		GV.num_moves++;

		bool slot_increased = false;

		if (GV.num_moves == 20) {
			num_tools = 4;
			slot_increased = true;
		}
		if (GV.num_moves == 40) {
			num_tools = 5;
			slot_increased = true;
		}
		if (GV.num_moves == 60) {
			num_tools = 6;
			slot_increased = true;
		}
		if (GV.num_moves == 80) {
			num_tools = 7;
			slot_increased = true;
		}
		if (GV.num_moves == 100) {
			num_tools = 8;
			slot_increased = true;
		}

		if (slot_increased) {
			tools [num_tools-1].GetComponent<ToolLock> ().remove ();
			tools [num_tools-1] = null;
		}
	}

	// Setup a empty grid with cells which are non-empty as given in the level data
	IEnumerator setup_grid() {
		for (int i = 0; i < num_rows; i++) {
			string row = GV.level_str [GV.level, i];
			int len = row.Length;

			for (int j = 0; j < num_cols; j++) {
				string str = row.Substring (j, 1);

				// Structure, not a tile
				if (str == "X") {
					GameObject obj = Instantiate (tileObj [7]) as GameObject;
					obj.GetComponent<Tile>().setup(i, j, false);
					grid[i, j] = obj;
					filled_cells++;
					yield return new WaitForSeconds (0.1f);
				} else {
					int num = int.Parse (row.Substring (j, 1));
					if (num > 0) {
						GameObject obj = Instantiate (tileObj [num-1]) as GameObject;

						bool is_locked = false;
						if (len > num_cols && row.Substring(j+num_cols+1, 1) != "0") {
							is_locked = true;
						}
						obj.GetComponent<Tile>().setup(i, j, is_locked);

						grid[i, j] = obj;
						filled_cells++;
						yield return new WaitForSeconds (0.1f);
					}
				}
			}
		}
			
		// Get targets
		GV.tgt_score = -1;
		GV.tgt_moves = -1;
		GV.tgt_sevens = -1;
		GV.tgt_unlocks = -1;
		GV.tgt_moves = GV.level_tgt [GV.level, 0];
		GV.level_type = GV.level % 4;
		if (GV.level_type == 1) {
			GV.tgt_sevens = GV.level_tgt [GV.level, 1];
		} else if (GV.level_type == 2) {
			GV.tgt_score = GV.level_tgt [GV.level, 1];
		} else if (GV.level_type == 3) {
			GV.tgt_unlocks = GV.level_tgt [GV.level, 1];
		}

		topBar.GetComponent<TopBar> ().setup ();

		// Instantiate goal panel
		Instantiate (goalPanel);
	}

	// Setup a grid with 7 random tiles of ids between 0 and 3
	// Used for the endless mode
	IEnumerator random_grid() {
		int idx_i = -1;
		int idx_j = -1;
		for (int i = 0; i < 7; i++) {
			add_tile (4, out idx_i, out idx_j);
			yield return new WaitForSeconds (0.4f);
		}

		// Should not show goal panel
		GV.tgt_score = -1;
		GV.tgt_moves = -1;
		GV.tgt_sevens = -1;
		GV.tgt_unlocks = -1;

		GV.state = GV.STATE.play;
	}

	// Check whether the player has won or lost
	void check_gameover() {
		// Game already finished ... do not continue
		if (GV.state == GV.STATE.win || GV.state == GV.STATE.lose) {
			return;
		}

		// Infinite GP
		if (GV.level == GV.max_level + 1) {
			if (filled_cells == total_cells) {
				GV.state = GV.STATE.win;
			}
		} else if (GV.level_type == 0) {					// MOVE TARGET
			if (GV.num_moves >= GV.tgt_moves) {
				GV.state = GV.STATE.win;
			} else if (filled_cells == total_cells) {
				GV.state = GV.STATE.lose;
			}
		} else if ((GV.tgt_score > 0 && GV.score >= GV.tgt_score) ||		// SCORE TARGET
			(GV.tgt_sevens > 0 && GV.num_sevens >= GV.tgt_sevens) ||	// SPECIAL TARGET
			(GV.tgt_unlocks > 0 && GV.num_unlocks >= GV.tgt_unlocks)) {
			GV.state = GV.STATE.win;
		} else if (GV.num_moves >= GV.tgt_moves || filled_cells == total_cells) { // EITHER MOVES
			GV.state = GV.STATE.lose;
		}

		if (GV.state == GV.STATE.win || GV.state == GV.STATE.lose) {
			StartCoroutine (gameover());
		} else {
			GV.state = GV.STATE.play;
		}
	}

	// Show the game over panel
	IEnumerator gameover() {
		// Dancing animation
		for (int i = 0; i < num_rows; i++) {
			for (int j = 0; j < num_cols; j++) {
				if (grid [i, j] != null) {
					grid [i, j].GetComponent<Tile> ().dance ();
				}
			}
		}

		if (GV.state == GV.STATE.win) {
            // Sound effect
            AudioManager.play("win");
			yield return new WaitForSeconds (3);
		} else {
            // Sound effect
            AudioManager.play("lose");
            yield return new WaitForSeconds (2);
		}

		Instantiate (gameoverPanel);
	}

	// While destroying, check whether to switch music back to map music
	void OnDestroy() {
		// Play map music for Level Select
		if (GameObject.Find ("Audio Manager (Persistent)") != null) {
			AudioManager.music ("main");
		}
	}
}
