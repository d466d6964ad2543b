/*
 * Opens url with the system handler when the object is clicked. Start and Update do nothing.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
	public string url;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnMouseDown(){
		Application.OpenURL (url);
	}
}
