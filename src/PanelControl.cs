/*
 * Turns a page by sliding this panel horizontally. It moves 12.2 units off one side in five steps,
 * jumps to the opposite side, and slides back to where it began.
 */
using UnityEngine;
using System.Collections;

public class PanelControl : MonoBehaviour
{
	/// <summary>
	/// True for the whole slide. PrevPage and NextPage ignore calls while it is set, so overlapping
	/// slides cannot compound and leave the panel offset.
	/// </summary>
	protected bool moving ;
	public float rate = 0.01f ;

	public virtual void PrevPage ()
	{
		if (moving == false)
		{
			StartCoroutine (SlideToPrevPage ()) ;
		}
	}

	public virtual void NextPage ()
	{
		if (moving == false)
		{
			StartCoroutine (SlideToNextPage ()) ;
		}
	}

	private IEnumerator SlideToNextPage ()
	{
		Vector3 p1 = transform.position ;
		Vector3 p2 = new Vector3 (p1.x - 12.2f, p1.y, p1.z) ;		// Anim.
		
		moving = true ;
		
		for (int i = 1; i <= 5; i++)
		{
			transform.position = Vector3.Lerp (p1, p2, i/5.0f) ;
			yield return new WaitForSeconds (rate) ;
		}
		
		// The ends are swapped so the return trip starts 12.2 to the right and ends at the
		// original spot: x 0 goes to -12.2, jumps to 12.2, then returns to 0.
		p2 = p1 ;
		p1 = new Vector3 (p2.x + 12.2f, p2.y, p2.z) ;

		transform.position = p1 ; // Move to other side
		yield return new WaitForSeconds (rate) ;	// Anim.

		for (int i = 1; i <= 5; i++)
		{
			transform.position = Vector3.Lerp (p1, p2, i/5.0f) ;
			yield return new WaitForSeconds (rate) ;
		}

		
		moving = false ;
	}
	
	private IEnumerator SlideToPrevPage ()
	{
		Vector3 p1 = transform.position ;
		// This mirrors SlideToNextPage: it exits to the right and re-enters from the left.
		Vector3 p2 = new Vector3 (p1.x + 12.2f, p1.y, p1.z) ;		// Anim.
		
		moving = true ;
		
		for (int i = 1; i <= 5; i++)
		{
			transform.position = Vector3.Lerp (p1, p2, i/5.0f) ;
			yield return new WaitForSeconds (rate) ;
		}
		
		p2 = p1 ;
		p1 = new Vector3 (p2.x - 12.2f, p2.y, p2.z) ;
		
		transform.position = p1 ; // Move to other side
		yield return new WaitForSeconds (rate) ;	// Anim.
		
		for (int i = 1; i <= 5; i++)
		{
			transform.position = Vector3.Lerp (p1, p2, i/5.0f) ;
			yield return new WaitForSeconds (rate) ;
		}
		
		
		moving = false ;
	}
	
}
