/*
 * Pops a text up from y -4 toward y 4, closing a quarter of the remaining gap per step. It pauses,
 * shrinks twenty times by 0.9, then destroys itself. Update copies the text into the Shadow child
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class TextBlast : MonoBehaviour {

	private TextMesh shadow ;

	void Start () {
		shadow = transform.Find ("Shadow").GetComponent<TextMesh> ();
		StartCoroutine (Anime ());
	}

	void Update ()
	{
		shadow.text = GetComponent<TextMesh> ().text ;
	}

	private IEnumerator Anime (){
		transform.position = new Vector3 (0, -4, -9) ;


		Vector3 dest_v3 = new Vector3 (0, 4, -9) ;

		for (int i = 0; i < 20; i++) {

			transform.position = Vector3.Lerp(transform.position, dest_v3, 0.25f) ;

			yield return new WaitForSeconds(0.01f) ;
		}

		yield return new WaitForSeconds (0.3f) ;
		for (int i = 0; i < 20; i++) {
			transform.localScale *= 0.9f ;
			yield return new WaitForSeconds (0.01f) ;
		}

		Destroy (gameObject) ;
	}
}
