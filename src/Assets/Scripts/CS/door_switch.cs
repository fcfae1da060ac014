/*
 * Raises the door toward door_upto above its start height while current_state is "on" and lowers
 * it back while "off", at door_speed units per second. Any other string leaves the door still.
 */
using UnityEngine;

public class door_switch : MonoBehaviour {

	public GameObject door;
	public float door_upto;
	public float door_speed;

	private float elapsed;
	public string current_state = "off";
	private float door_initial_pos;
	
	// Use this for initialization
	void Start () {
		elapsed = 0f;
		door_initial_pos = door.transform.position.y;
	}

	void take_care_of_door() {
		// Movement stops only once the bound is passed, so the door can overshoot by up to one
		// frame's step.
		if (current_state == "on") {
			if (door.transform.position.y
			    < door_initial_pos + door_upto) {
				door.transform.position +=
					new Vector3(0, door_speed * Time.deltaTime, 0);
			}
		}
		if (current_state == "off") {
			if (door.transform.position.y > door_initial_pos)
				door.transform.position +=
					new Vector3(0, -door_speed * Time.deltaTime, 0);
		}
	}
	// Update is called once per frame
	void Update () {
		take_care_of_door();
	}
}
