using UnityEngine;

public class c_parent_s : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			// Parenting the player makes it follow this object's movement while it stays inside
			// the trigger.
			col.gameObject.transform.parent = gameObject.transform;
		}
	}
	void OnTriggerExit(Collider col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.transform.parent = null;

		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
