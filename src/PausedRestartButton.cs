/*
 * Confirmed restart: sets state back to play and reloads the Play scene.
 */
using UnityEngine;

public class PausedRestartButton : PauseCommon
{
	// Use this for initialization
	public override void Start ()
	{
		base.Start () ;
	}

	public override void confirmedAction ()
	{
		GV.state = GV.STATE.play ;
		Application.LoadLevel ("Play") ;
	}

}
