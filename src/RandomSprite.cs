/*
 * Every rotateRate seconds, shows a random sprite from the Resources folder dir and copies it to
 * the child named Shadow.
 */
using UnityEngine;
using System.Collections;

public class RandomSprite : MonoBehaviour {

	public string dir;

	public float rotateRate;

	Sprite[] sprites;
	
	SpriteRenderer render;

	SpriteRenderer shadow;

	void Start () 
	{
		render = GetComponent<SpriteRenderer>();
		shadow = transform.Find("Shadow").GetComponent<SpriteRenderer>();
		// The folder must hold at least one sprite, or the random index has nothing to pick.
		sprites = Resources.LoadAll<Sprite>(dir);

		StartCoroutine(rotate());
	}

	IEnumerator rotate()
	{
		while (true)
		{
			render.sprite = sprites[Random.Range(0,sprites.Length)];
			shadow.sprite = render.sprite;
			yield return new WaitForSeconds(rotateRate);
		}
	}
}
