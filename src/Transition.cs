/*
 * Scene-change button: a click plays a sound, swaps in highlightSprite if set and shrinks
 * slightly. After transitionTime it calls trans_action, which subclasses may override.
 */
using UnityEngine;
using System.Collections;

public class Transition : MonoBehaviour {
	public Sprite highlightSprite ;
	public float transitionTime = 0.3f;
	public string nextScene = "Intro";
	private bool pressed ;
		
	void OnMouseDown () {
		// pressed is never cleared, so each object starts only one transition.
		if (pressed) return ;
		StartCoroutine (transition ()) ;
	}
	
	private IEnumerator transition (){
		pressed = true ;
		AudioManager.play ("click") ;
		if (highlightSprite) {
			GetComponent<SpriteRenderer> ().sprite = highlightSprite ;
		}
		
		transform.localScale *= 0.9f ;
		yield return new WaitForSeconds (transitionTime) ;
		trans_action () ;
	  }
	
	public virtual void trans_action (){
		Application.LoadLevel (nextScene) ;
	}
}
