/*
 * Runs the end-of-level screen. On Start it merges the run's stats from GV into per-level and
 * all-time records, saves each improvement with EncryptedPlayerPrefs and reports it to
 * ChartManager. It then reveals the figures row by row. update_record runs before display_record,
 * so the record column shows the freshly updated bests. Achievements go through unlock_achieve,
 * which records each id once. A win below max_level also shows the next-level button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ;

public class Gameover : MonoBehaviour {

	public GameObject nextButton ;


	public Text gameover_text ;
	public Text curr_score ;
	public Text curr_moves ;
	public Text curr_sevens ;
	public Text curr_unlocks ;
	public Text rec_score ;
	public Text rec_moves ;
	public Text rec_sevens ;
	public Text rec_unlocks ;

	/// <summary>
	/// These icons are pulsed by anime as their rows appear.
	/// </summary>
	public GameObject move_icon ;
	public GameObject seven_icon ;
	public GameObject unlock_icon ;

	/// <summary>
	/// This prefab is spawned at each pulsing icon's peak.
	/// </summary>
	public GameObject firework ;

	// Use this for initialization

	void Start () {

		update_record () ;
		StartCoroutine (display_record ()) ;

		GV.playonce = true ;

		// The next button appears only on a win that leaves a higher level. GameoverNextButton
		// checks the same bound before advancing.
		if (GV.state == GV.STATE.win && GV.level < GV.max_level)
		{
			nextButton.SetActive (true) ;
		}

	}

	void update_record ()
	{

		// A level number of max_level + 1 skips the per-level arrays and level progress; only the
		// all-time records below are updated for it.
		if (GV.level != GV.max_level + 1) // Not last level
		{
			if (GV.score > GV.max_score_lvl[GV.level])
			{

				GV.max_score_lvl[GV.level] = GV.score ;
				EncryptedPlayerPrefs.SetInt ("max_score_" + GV.level, GV.score) ;
			}
			// Moves are a lower-is-better record per level, unlike the all-time max_moves below,
			// where more counts as better.
			if (GV.num_moves < GV.min_moves_lvl[GV.level])
			{
				GV.min_moves_lvl[GV.level] = GV.num_moves ;
				EncryptedPlayerPrefs.SetInt ("min_moves_" + GV.level, GV.num_moves) ;
			}
			if (GV.num_sevens > GV.max_sevens_lvl[GV.level])
			{
				GV.max_sevens_lvl[GV.level] = GV.num_sevens ;
				EncryptedPlayerPrefs.SetInt ("max_sevens_" + GV.level, GV.num_sevens) ;
			}
			if (GV.num_unlocks > GV.max_unlocks_lvl[GV.level])
			{
				GV.max_unlocks_lvl[GV.level] = GV.num_unlocks ;
				EncryptedPlayerPrefs.SetInt ("max_unlocks_" + GV.level, GV.num_unlocks) ;
			}

			// done_level only rises on a win. Leaderboard 5 receives done_level + 1, so clearing
			// level 0 reports 1.
			if ((GV.state == GV.STATE.win) && (GV.level > GV.done_level))
			{
				GV.done_level = GV.level ;
				EncryptedPlayerPrefs.SetInt ("done_level", GV.level) ;

				ChartManager.update_leaderboard(5, GV.done_level + 1) ;

				if (GV.done_level == GV.max_level)
				{
					unlock_achieve(9) ;
				}
			}
		}

		// All-time records are checked for every level. Both thresholds can fire in one call: a
		// first best of 25000 unlocks achievements 0 and 1 together.
		if (GV.score > GV.max_score)
		{
			GV.max_score = GV.score ;
			EncryptedPlayerPrefs.SetInt ("max_score", GV.score) ;
			ChartManager.update_leaderboard(0, GV.max_score) ;
			if (GV.max_score >= 10000)
			{
				unlock_achieve(0) ;
			}

			if (GV.max_score >= 20000)
			{
				unlock_achieve(1) ;
			}
		}

		if (GV.num_moves > GV.max_moves)
		{
			GV.max_moves = GV.num_moves ;
			EncryptedPlayerPrefs.SetInt ("max_moves", GV.num_moves) ;
			ChartManager.update_leaderboard(1, GV.max_moves) ;
			if (GV.max_moves >= 100)
			{
				unlock_achieve(2) ;
			}

			if (GV.max_moves >= 200)
			{
				unlock_achieve(3) ;
			}
		}

		
		if (GV.num_sevens > GV.max_sevens)
		{
			GV.max_sevens = GV.num_sevens ;
			EncryptedPlayerPrefs.SetInt ("max_sevens", GV.num_sevens) ;
			ChartManager.update_leaderboard(2, GV.max_sevens) ;
			if (GV.max_sevens >= 5)
			{
				unlock_achieve(4) ;
			}

			if (GV.max_sevens >= 8)
			{
				unlock_achieve(5) ;
			}
		}
		
		if (GV.num_unlocks > GV.max_unlocks)
		{
			GV.max_unlocks = GV.num_unlocks ;
			EncryptedPlayerPrefs.SetInt ("max_unlocks", GV.num_unlocks) ;
			ChartManager.update_leaderboard(3, GV.max_unlocks) ;
			if (GV.max_unlocks >= 5)
			{
				unlock_achieve(6) ;
			}

			if (GV.max_unlocks >= 15)
			{
				unlock_achieve(7) ;
			}
		}

		// This compares the run's longest combo, curr_max_combo, rather than a total.
		if (GV.curr_max_combo > GV.max_combo)
		{
			GV.max_combo = GV.curr_max_combo ;
			EncryptedPlayerPrefs.SetInt ("max_combo", GV.max_combo) ;
			ChartManager.update_leaderboard(4, GV.max_combo) ;
			if (GV.max_combo >= 5)
			{
				unlock_achieve(8) ;
			}
		}
	}
		
	/// <summary>
	/// Fills one row every half second with a pop sound. The record column shows the all-time value
	/// for level max_level + 1 and the per-level value otherwise; moves use the per-level minimum
	/// but the all-time maximum.
	/// </summary>
	private IEnumerator display_record ()
	{
		

		if (GV.state == GV.STATE.win)
		{
			gameover_text.text = "Well Done!" ;
		}
		else
		{
			gameover_text.text = "Game Over" ;
		}

		yield return new WaitForSeconds (0.5f) ;
		AudioManager.play("pop") ;
		curr_score.text = GV.score.ToString() ;
		if (GV.level == GV.max_level + 1) // Last level
		{
			rec_score.text = GV.max_score.ToString() ;
		}
		else
		{
			rec_score.text = GV.max_score_lvl[GV.level].ToString() ;
		}
		
		yield return new WaitForSeconds (0.5f) ;
		AudioManager.play("pop") ;
		StartCoroutine (anime(move_icon)) ;
		curr_moves.text = GV.num_moves.ToString() ;
		if (GV.level == GV.max_level + 1) // Last level
		{
			rec_moves.text = GV.max_moves.ToString() ;
		}
		else
		{
			rec_moves.text = GV.min_moves_lvl[GV.level].ToString() ;
		}
		
		yield return new WaitForSeconds (0.5f) ;
		AudioManager.play("pop") ;
		StartCoroutine (anime(seven_icon)) ;
		curr_sevens.text = GV.num_sevens.ToString() ;
		if (GV.level == GV.max_level + 1) // Last level
		{
			rec_sevens.text = GV.max_sevens.ToString() ;
		}
		else
		{
			rec_sevens.text = GV.max_sevens_lvl[GV.level].ToString() ;
		}
		
		yield return new WaitForSeconds (0.5f) ;
		AudioManager.play("pop") ;
		StartCoroutine (anime(unlock_icon)) ;
		curr_unlocks.text = GV.num_unlocks.ToString() ;
		if (GV.level == GV.max_level + 1) // Last level
		{
			rec_unlocks.text = GV.max_unlocks.ToString() ;
		}
		else
		{
			rec_unlocks.text = GV.max_unlocks_lvl[GV.level].ToString() ;
		}


	}

	/// <summary>
	/// The guard on GV.achieved means an id already unlocked is neither saved nor reported again,
	/// so repeated threshold hits are harmless.
	/// </summary>
	void unlock_achieve(int id)
	{
		if (GV.achieved[id] == 0)
		{
			GV.achieved[id] = 1 ;
			EncryptedPlayerPrefs.SetInt ("achieved_" + id, 1) ;

			ChartManager.unlock_achievement (id) ;
		}
		
	}

	/// <summary>
	/// Grows obj from 1x to 1.4x its original scale in about 20 per-frame steps of 0.02, then
	/// spawns a firework one unit lower in z at the peak. It shrinks back the same way.
	/// </summary>
	private IEnumerator anime (GameObject obj)
	{

		int steps = 20 ;
		float start_scale = 1f ;
		float end_scale = 1.4f ;

		float scale_step = (end_scale - start_scale) / steps ;

		Vector3 org_scale = obj.transform.localScale ;

		for (float s = start_scale; s < end_scale; s += scale_step)
		{
			obj.transform.localScale = org_scale * s ;
			yield return null ;
		}

		Instantiate (firework, (obj.transform.position - new Vector3(0, 0, 1)), Quaternion.Euler(180, 0, 0)) ;
		for (float s = end_scale; s > start_scale; s -= scale_step)
		{
			obj.transform.localScale = org_scale * s ;
			yield return null ;
		}

		// Float steps may stop short of exactly 1, so the original scale is set outright.
		obj.transform.localScale = org_scale ;	
	}
}
