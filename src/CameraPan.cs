/*
 * Slides the main camera one screen left or right when this object is clicked during play, in five
 * lerp steps.
 */
using UnityEngine;
using System.Collections;

public class CameraPan : MonoBehaviour
{
	public enum Dir{left, right};

	public Dir dir ;  // Direction

	private Vector3 currpos ; // Current position
	private Vector3 newpos ; // Destination position

	public float panRate = 0.01f ;

	// Use this for initialization
	void Start () {
	
		// Both ends are fixed once at Start. A second click snaps back to the stored origin and
		// replays the same pan instead of moving further.
		currpos = Camera.main.transform.position ;
		if (dir == Dir.left)
		{
			newpos = new Vector3 (currpos.x - 14.4f, currpos.y, currpos.z) ;
		}
		else
		{
			newpos = new Vector3 (currpos.x + 14.4f, currpos.y, currpos.z) ;
		}

	}

	void OnMouseDown ()
	{
		if (GV.state == GV.STATE.play)
		{
			StartCoroutine (pan ()) ;
		}
	}

	IEnumerator pan ()
	{
		AudioManager.play("slide");

		for (int i = 1; i <= 5; i++)
		{
			Camera.main.transform.position =  Vector3.Lerp (currpos, newpos, i/5.0f) ;
			yield return new WaitForSeconds (panRate) ;
		}

	}
}
