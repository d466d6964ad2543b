/*
 * Keeps spawning background pieces forever from two coroutines: a stripe every 0.03 seconds and a
 * polygon every 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class BackgroundAnime : MonoBehaviour {

	public GameObject IntroStripe;

	public GameObject IntroPolygon;

	// Use this for initialization
	void Start () {
		StartCoroutine(spawn_stripes());
		StartCoroutine(spawn_polygons());
	}
	
	IEnumerator spawn_stripes () 
	{
		while (true)
		{
			Instantiate(IntroStripe);
			yield return new WaitForSeconds(0.03f);
		}
	}

	IEnumerator spawn_polygons () 
	{
		while (true)
		{
			Instantiate(IntroPolygon);
			yield return new WaitForSeconds(0.5f);
		}
	}
}
