/*
 * After delay seconds, spawns an intro tile every 0.25 seconds at x = -7.5. It cycles sprite ids 0
 * to 6 and gives each tile a height and phase.
 */
using UnityEngine;
using System.Collections;

public class IntroTileSpawner : MonoBehaviour {

	public GameObject intro_tile_prefab;

	public float yc,delay;

	float ang,ang_rate;
	int id;

	void Start () 
	{
		id=0;
		ang=0;
		ang_rate=15.0f;
		StartCoroutine(spawn());
	}

	IEnumerator spawn()
	{
		yield return new WaitForSeconds(delay);

		Vector3 pos = new Vector3(-7.5f,0,2.0f);
		Quaternion q = Quaternion.identity;

		while (true)
		{
			GameObject g = Instantiate(intro_tile_prefab,pos,q) as GameObject;

			g.GetComponent<IntroTileAnime>().setup(id,yc,ang);
			id = (id+1)%7;

			// The phase step depends on frame time; at 60 fps it adds about 0.25 rad per tile.
			ang += ang_rate*Time.deltaTime;

			yield return new WaitForSeconds(0.25f);
		}
	}
}
