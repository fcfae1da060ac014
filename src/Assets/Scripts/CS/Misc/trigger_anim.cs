using UnityEngine;

public class trigger_anim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Plays the walk clip each time Space is released.
		if (Input.GetKeyUp(KeyCode.Space)) {
			animation.Play("av_trailer_intro_walk");
		}
	}
}
