/*
 * Opens the pause panel on a click or on Backspace/Escape, but only during play with no tutorial.
 * Leaving the play state blocks repeat opens.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour
{
	public GameObject pausePanel ;

	void OnMouseDown()
	{
		initPause () ;
	}
	
	void Update ()
	{

		if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
		{
			initPause () ;
		}

	}

	private void initPause ()
	{
		if (GV.tutorial_on == 0 && GV.state == GV.STATE.play)
		{
			GV.state = GV.STATE.paused ;
			Instantiate (pausePanel) ;
		}
	}
}
