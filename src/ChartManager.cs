/*
 * Persists across scenes and keeps leaderboard and achievement identifiers, which Start picks by
 * GV.appstore. Start also asks Unity's Social API to sign the local user in. Static helpers look
 * up those arrays to report scores or full achievement progress, or to open the platform's own
 * screens. Start must run before any static call, because the arrays stay null until then. An id
 * outside 0–5 for leaderboards or 0–9 for achievements throws IndexOutOfRangeException.
 */
using UnityEngine;
using System;

public class ChartManager : MonoBehaviour {
	static string[] leaderID;
	static string[] achieveID;
	static Action<bool> cv;
	// Use this for initialization
	void Awake () {
		// Keeping the object alive means Start runs only once, so the ID arrays are filled once
		// per session.
		DontDestroyOnLoad(this.gameObject);
	}
	void Start () {
		leaderID = new string[6];
		if (GV.appstore == GV.STORE.ios) {
			for (int i = 0; i < 6; i++) {
				leaderID [i] = "septenary_leader_" + i;
			}
		} else {
			leaderID [0] = "LEADERBOARD_ID_0";
			leaderID [1] = "LEADERBOARD_ID_1";
			leaderID [2] = "LEADERBOARD_ID_2";
			leaderID [3] = "LEADERBOARD_ID_3";
			leaderID [4] = "LEADERBOARD_ID_4";
			leaderID [5] = "LEADERBOARD_ID_5"; 
		}

		achieveID = new string[10];
		if (GV.appstore == GV.STORE.ios) {
			for (int i = 0; i < 10; i++) {
				achieveID [i] = "septenary_achieve_" + i;
			}
		} else {
			achieveID[0] = "ACHIEVEMENT_ID_0"; 
			achieveID[1] = "ACHIEVEMENT_ID_1"; 
			achieveID[2] = "ACHIEVEMENT_ID_2"; 
			achieveID[3] = "ACHIEVEMENT_ID_3"; 
			achieveID[4] = "ACHIEVEMENT_ID_4"; 
			achieveID[5] = "ACHIEVEMENT_ID_5"; 
			achieveID[6] = "ACHIEVEMENT_ID_6"; 
			achieveID[7] = "ACHIEVEMENT_ID_7"; 
			achieveID[8] = "ACHIEVEMENT_ID_8"; 
			achieveID[9] = "ACHIEVEMENT_ID_9"; 
		}

		// Authenticate and register a ProcessAuthentication callback
		if(!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Debug.Log ("Signin successful");
				} else {
					Debug.Log ("Signin failed");
				}
			});
		}
	}
	// id = 0,1,...9 achievements
	static public void unlock_achievement(int id){
		// A progress of 100 marks the achievement as fully complete. The callback only logs the
		// result.
		UnityEngine.Social.ReportProgress(achieveID [id], 100, (bool success) => {
			// handle success or failure
			if (success) {
				Debug.Log ("Achievement " + id + " unlocked successful");
			} else {
				Debug.Log ("Failed to unlock Achievement " + id);
			}
		});
	}
	// id = 0,1,...5 leaderboard ID
	static public void update_leaderboard(int id, long score){
		// The score is reported as given, and the callback only logs the outcome.
		UnityEngine.Social.ReportScore (score, leaderID [id], (bool success) => {
			// handle success or failure
			if (success) {
				Debug.Log ("Posted to Leaderboard " + id + " successful");
			} else {
				Debug.Log ("Failed to post to Leaderboard " + id);
			}
		});
	}
	static public void show_achievements(){
		UnityEngine.Social.ShowAchievementsUI ();
	}
	static public void show_leaderboards(){
		UnityEngine.Social.ShowLeaderboardUI ();
	}
}
