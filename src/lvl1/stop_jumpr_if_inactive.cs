/*
 * While an inactive jumpr stays inside this trigger, it is pinned on every physics step to spot's
 * x and z, keeping its own height.
 */
using UnityEngine;

public class stop_jumpr_if_inactive : MonoBehaviour {

	public GameObject spot;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerStay(Collider col) {
		if (col.gameObject.tag == "jumpr"
		    && !col.GetComponent<jumpr_s>().is_activated) {
			col.gameObject.transform.position = new Vector3(spot.transform.position.x,
			                                            col.gameObject.transform.position.y,
			                                            spot.transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
