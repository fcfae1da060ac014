using UnityEngine;

public class niv1_trig_spawn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Applies to any collider, not only the player, and moves it to a fixed spawn point.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		col.gameObject.animation.Play();
		Camera.main.GetComponent<MouseLook>().enabled = true;
		col.transform.position = new Vector3(48.32f, 19.6f, 25.7f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
