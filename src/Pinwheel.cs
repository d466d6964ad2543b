using UnityEngine;

public class Pinwheel : MonoBehaviour {

	public float spin_factor = 0 ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0, 0, spin_factor * 10) ;
	}
}
