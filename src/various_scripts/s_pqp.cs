using UnityEngine;

public class s_pqp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The clip plays only if it is not already playing, so it never overlaps itself.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player"
		    && !audio.isPlaying) {
			audio.Play();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
