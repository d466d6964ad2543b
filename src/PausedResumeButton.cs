/*
 * Confirmed resume: returns state to play and destroys this button's parent panel.
 */
using UnityEngine;

public class PausedResumeButton : PauseCommon
{
	// Use this for initialization
	public override void Start () {
		base.Start () ;
	}

	public override void confirmedAction ()
	{
		GV.state = GV.STATE.play ;
		Destroy (transform.parent.gameObject) ;
	}

}
