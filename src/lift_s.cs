/*
 * Raises this platform while a Player-tagged collider stays inside its trigger, parenting the
 * player so it rides along, and lowers it back to its start height once the player leaves.
 * OnTriggerStay drives go_up, and Update drives go_down while needs_to_go_down is set. Both
 * measure from start_pos_y, which Start records.
 */
using UnityEngine;

public class lift_s : MonoBehaviour {

	public float lift_up_to;
	public float speed;
	private float start_pos_y;
	public bool is_up;
	public bool needs_to_go_down;


	// Use this for initialization
	void Start () {
		start_pos_y = transform.position.y;
	}

	void go_up() {
		// A step can overshoot the top. The next call lands in the else branch and snaps to
		// exactly start_pos_y + lift_up_to, so with start 0 and lift_up_to 10 the platform rests
		// at 10.
		if (transform.position.y < (start_pos_y + lift_up_to)) {
			transform.position += Vector3.up * speed * Time.deltaTime;
		} else {
			is_up = true;
			transform.position = new Vector3(transform.position.x, start_pos_y + lift_up_to, transform.position.z);
		}
	}

	void go_down() {
		if (transform.position.y > start_pos_y) {
			transform.position -= Vector3.up * speed * Time.deltaTime;
			// is_up stays true at the top and is cleared only once the platform starts descending.
			is_up = false;
		} else {
			transform.position = new Vector3(transform.position.x, start_pos_y, transform.position.z);
			needs_to_go_down = false;
		}
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.transform.parent = gameObject.transform;
		}
	}

	void OnTriggerStay(Collider col) {
		if (col.gameObject.tag == "Player") {
			go_up();
			// Cancels any pending descent, so re-entering mid-descent turns the lift back upward.
			needs_to_go_down = false;
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.gameObject.tag == "Player") {
			needs_to_go_down = true;
			col.gameObject.transform.parent = null;
		}
	}

	void Update () {
		if (needs_to_go_down) {
			go_down();
		}
	}
}
