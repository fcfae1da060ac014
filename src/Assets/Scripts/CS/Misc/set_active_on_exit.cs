using UnityEngine;

public class set_active_on_exit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Hides the parent, and with it this trigger, when the player leaves.
	/// </summary>
	void OnTriggerExit(Collider col) {
		if (col.gameObject.tag == "Player") {
			transform.parent.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
