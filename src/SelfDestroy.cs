/*
 * Destroys its object once more than dieAfter seconds of scaled time have passed since Start.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
	private float startTime;
	public float dieAfter = 1.0f;


	void Start ()
	{
		startTime = Time.time;
	}


	void Update ()
	{
		float progress = Time.time - startTime;


		if (progress > dieAfter)
		{
			Destroy (gameObject);
		}
	}
}
