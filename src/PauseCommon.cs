/*
 * Base for two-tap buttons. The first click shows confirmText, a second click on the same button
 * runs the action, and needConfirm false skips the prompt. Subclasses override confirmedAction,
 * which is called 0.2 s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ;

public class PauseCommon : MonoBehaviour
{
	/// <summary>
	/// This is static, so all buttons share it: tapping a different button moves the pending
	/// confirmation to that button. Each Start clears it.
	/// </summary>
	public static string pressed ;

	public string confirmText ;
	public string confirmedText ;
	public Text mainText ;
	public Text subText ;

	public bool needConfirm = true ;

	public virtual void Start ()
	{
		pressed = string.Empty ;
	}
	
	void OnMouseDown ()
	{
		if (needConfirm)
		{
			if (gameObject.name != pressed)
			{
				pressed = gameObject.name ;
				mainText.text = confirmText ;
				subText.text = "Press again to confirm" ;
			}
			else
			{
				mainText.text = confirmedText ;
				subText.text = string.Empty ;
				// Time scale is restored before the 0.2 s wait, because WaitForSeconds uses scaled
				// time and would stall if time were stopped.
				Time.timeScale = 1.0f ;
				StartCoroutine (startAction ()) ;
			}
		}
		else
		{
			Time.timeScale = 1.0f ;
			StartCoroutine (startAction ()) ;
		}
	
	}

	private IEnumerator startAction ()
	{
		yield return new WaitForSeconds (0.2f) ;
		confirmedAction () ;
	}

	public virtual void confirmedAction ()
	{}
}
