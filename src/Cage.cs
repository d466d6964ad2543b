/*
 * Flings the object along a random spinning arc when remove() is called, and destroys it once it
 * falls low enough.
 */
using UnityEngine;
using System.Collections;

public class Cage : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}

	public void remove(){
		StartCoroutine (bouncing ()) ;
	}

	private IEnumerator bouncing(){
		float vel_x = Random.Range (-0.35f, 0.35f) ;
		float vel_y = Random.Range (0.3f, 0.5f) ;
		// This is the gravity applied per 0.02 s step: a launch speed of 0.4 stops rising after
		// ten steps.
		float g = -0.04f ;

		do {	

			transform.position += new Vector3(vel_x, vel_y, -0.01f) ;
			transform.Rotate(0f, 0f, 10f) ;
			vel_y += g ;
	
			yield return new WaitForSeconds(0.02f) ;
		} while (transform.position.y > -9.8f) ;

		Destroy (gameObject) ;
	
	}
}
