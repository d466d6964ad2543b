/*
 * Moves a tile right at 6 units per second, bobbing 0.5 units around height yc, and destroys it
 * once x passes 8.
 */
using UnityEngine;

public class IntroTileAnime : MonoBehaviour {

	public Sprite[] spr;

	public float yc;

	float ang;
	float amp;
	float ang_rate;
	float x_rate;

	// Use this for initialization
	void Start () 
	{
		amp = 0.5f;
		ang_rate = 4.0f;
		x_rate=6.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = transform.position;

		ang += ang_rate*Time.deltaTime;
		pos.x += x_rate*Time.deltaTime;
		pos.y = yc+amp*Mathf.Sin(ang);

		transform.position = pos;

		if (pos.x > +8.0f)
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Called right after the tile is created; Start does not reset ang, so this starting phase
	/// holds. id must index into spr.
	/// </summary>
	public void setup(int id, float yc1, float ini_ang)
	{
		yc = yc1;
		GetComponent<SpriteRenderer>().sprite = spr[id];

		ang = ini_ang;
	}
}
