/*
 * Shows the level's goal and the stored records for this level when play opens, then dismisses
 * itself on a click to start play. Only the goal field matching level_type is filled. A record
 * field reads None while its stored value is still at its unset extreme. Clicks are ignored for
 * the first second so an early tap cannot dismiss the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ;

public class GoalPanel : MonoBehaviour {

	public Text goal_text ;
	public Text goal_score ;
	public Text goal_moves ;
	public Text goal_sevens ;
	public Text goal_unlocks ;

	public Text record_score ;
	public Text record_moves ;
	public Text record_sevens ;
	public Text record_unlocks ;

	public GameObject tutorial ;

	private bool clickable ;
	// Use this for initialization
	void Start () {
		clickable = false ;
		StartCoroutine (make_clickable ()) ;

		switch (GV.level_type){
		case 0: // survive moves

			goal_text.text = "Survive " + GV.tgt_moves + " Moves" ;
			goal_moves.text = GV.tgt_moves.ToString () ;
			break ;
		case 1: // create sevens

			// The noun is singular for exactly one, e.g. Create 1 Seven versus Create 3 Sevens.
			if (GV.tgt_sevens == 1)
			{
				goal_text.text = "Create " + GV.tgt_sevens + " Seven" ;
			}
			else
			{
				goal_text.text = "Create " + GV.tgt_sevens + " Sevens" ;
			}
			goal_sevens.text = GV.tgt_sevens.ToString () ;
			break ;
		case 2: // score points

			goal_text.text = "Score " + GV.tgt_score + " Points" ;
			goal_score.text = GV.tgt_score.ToString () ;
			break ;
		case 3: // open cages

			if (GV.tgt_unlocks == 1)
			{
				goal_text.text = "Break " + GV.tgt_unlocks + " Cage" ;
			}
			else
			{
				goal_text.text = "Break " + GV.tgt_unlocks + " Cages" ;
			}
			goal_unlocks.text = GV.tgt_unlocks.ToString () ;
			break ;
		}


		if (GV.max_score_lvl[GV.level] > 0)
		{
			record_score.text = GV.max_score_lvl[GV.level].ToString () ;
		}
		else
		{
			record_score.text = "None" ;
		}

		// Fewest moves counts as a record only below 999999; at or above that, the field reads
		// None.
		if (GV.min_moves_lvl[GV.level] < 999999)
		{
			record_moves.text = GV.min_moves_lvl[GV.level].ToString () ;
		}
		else
		{
			record_moves.text = "None" ;
		}

		if (GV.max_sevens_lvl[GV.level] > 0)
		{
			record_sevens.text = GV.max_sevens_lvl[GV.level].ToString () ;
		}
		else
		{
			record_sevens.text = "None" ;
		}

		if (GV.max_unlocks_lvl[GV.level] > 0)
		{
			record_unlocks.text = GV.max_unlocks_lvl[GV.level].ToString () ;
		}
		else
		{
			record_unlocks.text = "None" ;
		}
	}

	void OnMouseDown ()
	{

		if (!clickable)
		{
			return ;
		}
		// Setting state to play is what lets PauseControl and CameraPan respond. Level 0 also
		// spawns the tutorial before the panel is removed.
		GV.state = GV.STATE.play ;

		if (GV.level == 0)
		{
			Instantiate (tutorial) ;
		}

		Destroy (gameObject) ;
	}

	IEnumerator make_clickable ()
	{
		yield return new WaitForSeconds (1f) ;
		clickable = true ;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
