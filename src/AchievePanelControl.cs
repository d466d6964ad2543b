/*
 * Fills a three-page panel with the stats and achievements stored in GV, then slides it sideways
 * one page at a time. Start writes text into child objects found by path: page 0 gets the
 * leaderboard records, and pages 1 and 2 each get half of the achievements, with icons dimmed for
 * those not yet earned. NextPage and PrevPage change the page index and start the pan coroutine,
 * which uses the inherited moving flag to ignore requests until the slide ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievePanelControl : PanelControl {

	/// <summary>
	/// Highest page index; pages 0, 1 and 2 make three pages.
	/// </summary>
	int last_page = 2;

	int curr_page = 0;

	int num_leader;
	string[] leader_heading;
	string[] leader_detail;

	int num_achieve;
	string[] achieve_heading;
	string[] achieve_detail;
	
	void Start () 
	{   
		// The headings below are fixed, so GV.num_leader must be at least 6 and GV.num_achieve at
		// least 10 for the writes to stay in range.
		num_leader = GV.num_leader;
		num_achieve = GV.num_achieve;

		leader_heading = new string[num_leader];
		leader_detail = new string[num_leader];
		achieve_heading = new string[num_achieve];
		achieve_detail = new string[num_achieve];

		// leaderboard
		leader_heading[0]="Highest Score";
		leader_heading[1]="Most Number of Moves";
		leader_heading[2]="Most Sevens Created";
		leader_heading[3]="Most Cages Unlocked";
		leader_heading[4]="Biggest Combo";
		leader_heading[5]="Highest Level Completed";
		// Any record of zero or less keeps "No Record".
		for (int i=0; i<num_leader; i++)
		{
			leader_detail[i]="No Record";
		}
		if (GV.max_score > 0)
		{
			leader_detail[0]=GV.max_score.ToString();
		}
		if (GV.max_moves > 0)
		{
			leader_detail[1]=GV.max_moves.ToString();
		}
		if (GV.max_sevens > 0)
		{
			leader_detail[2]=GV.max_sevens.ToString();
		}
		if (GV.max_unlocks > 0)
		{
			leader_detail[3]=GV.max_unlocks.ToString();
		}
		if (GV.max_combo > 0)
		{
			leader_detail[4]=GV.max_combo.ToString();
		}
		// done_level is zero-based, with -1 meaning none, so a stored 4 shows as level 5.
		if (GV.done_level != -1)
		{
			leader_detail[5]=(GV.done_level+1).ToString();
		}

		// achievements
		achieve_heading[0]="Stratospheric";
		achieve_heading[1]="Magnetospheric";
		achieve_heading[2]="Relentless";
		achieve_heading[3]="Indefatigable";
		achieve_heading[4]="Violet Haze";
		achieve_heading[5]="Ultraviolet";
		achieve_heading[6]="Escape Artist";
		achieve_heading[7]="Houdini's Heir";
		achieve_heading[8]="Triple Bounces";
		achieve_heading[9]="Septenarian";

		achieve_detail[0]="Score 10,000 points";
		achieve_detail[1]="Score 20,000 points";
		achieve_detail[2]="Make 100 moves";
		achieve_detail[3]="Make 200 moves";
		achieve_detail[4]="Make 5 Sevens";
		achieve_detail[5]="Make 8 Sevens";
		achieve_detail[6]="Break 5 cages";
		achieve_detail[7]="Break 15 cages";
		achieve_detail[8]="Make a 3-chain combo";
		achieve_detail[9]="Complete the campaign";

		for (int i=0; i<num_leader; i++)
		{
			string s = "Panel 0/Leader H"+i+"/";

			transform.Find(s+"Main Text").GetComponent<Text>().text=leader_heading[i];
			transform.Find(s+"Sub Text").GetComponent<Text>().text=leader_detail[i];
		}

		// With 10 achievements, page 1 shows entries 0 to 4 and page 2 shows 5 to 9, through j = i
		// + 5.
		for (int i=0; i<num_achieve/2; i++)
		{
			string s = "Panel 1/Achieve H"+i+"/";

			transform.Find(s+"Main Text").GetComponent<Text>().text=achieve_heading[i];
			transform.Find(s+"Sub Text").GetComponent<Text>().text=achieve_detail[i];

			if (GV.achieved[i] == 0)
			{
				// Subtracting 0.75 from alpha turns a fully opaque icon into one at 0.25.
				transform.Find(s+"Icon").GetComponent<SpriteRenderer>().color -= new Color(0,0,0,0.75f);
			}
		}

		for (int i=0; i<num_achieve/2; i++)
		{
			int j = i+num_achieve/2;
			string s = "Panel 2/Achieve H"+i+"/";
			
			transform.Find(s+"Main Text").GetComponent<Text>().text=achieve_heading[j];
			transform.Find(s+"Sub Text").GetComponent<Text>().text=achieve_detail[j];
			
			if (GV.achieved[j] == 0)
			{
				transform.Find(s+"Icon").GetComponent<SpriteRenderer>().color -= new Color(0,0,0,0.75f);
			}
		}
	}
	
	public override void NextPage()
	{
		if (moving)
			return;
		if (curr_page == last_page)
			return;
		
		// The index changes before the slide starts; a dir of -1 moves the panel left to bring the
		// next page in.
		curr_page++;
		StartCoroutine(pan(-1));
	}
	
	public override void PrevPage()
	{
		if (moving)
			return;
		if (curr_page == 0)
			return;
		
		curr_page--;
		StartCoroutine(pan(+1));
	}
	
	IEnumerator pan(int dir)
	{

		moving = true;

		Vector3 orgpos = transform.position;
		// Each page step is 14.4 * 0.9 = 12.96 world units.
		Vector3 newpos = orgpos + new Vector3(dir*14.4f*0.9f,0,0);

		// Ten steps each lerp to i/10 of the way, so the last step lands exactly on newpos.
		for (int i=1; i<=10; i++)
		{
			transform.position = Vector3.Lerp(orgpos,newpos,i/10.0f);
			yield return new WaitForSeconds(0.01f);
		}

		moving = false;
	}
}
