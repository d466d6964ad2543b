/*
 * After confirmation, advances GV.level and loads Play, or DemoLanding once a web demo passes
 * demo_level; at max_level it does nothing.
 */
using UnityEngine;

public class GameoverNextButton : PauseCommon
{
	public override void Start ()
	{
		base.Start () ;
	}

	public override void confirmedAction ()
	{
		if (GV.level < GV.max_level)
		{
			GV.level ++ ;
			if (GV.appstore == GV.STORE.webdemo && GV.level > GV.demo_level)
			{
				Application.LoadLevel ("DemoLanding") ;
			}
			else
			{
				Application.LoadLevel ("Play") ;
			}
		}
	}

}
