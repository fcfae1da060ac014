/*
 * Wall that flips between closed (z rotation 0) and open (z rotation 180) only while its first two
 * display pieces are not visible to any camera. Requests come through the two _asap flags, which
 * blocked_open and blocked_closed set again every frame. A request for the state the wall is
 * already in is dropped. Each frame, pieces below the pivot height are hidden, so after a flip the
 * half that swings below is hidden and the other half is shown.
 */
using UnityEngine;

public class wall_s : MonoBehaviour {

	public bool needs_to_open_asap = false;
	public bool needs_to_close_asap = false;
	public bool blocked_open;
	public bool blocked_closed;

	// Use this for initialization
	void Start () {
		needs_to_open_asap = false;
		needs_to_close_asap = false;

	}

	void hide_lower_half() {
		for (int i = 0 ; i < transform.GetChild(0).childCount ; i ++) {
			if (transform.GetChild(0).GetChild(i).position.y < transform.position.y) {
				transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
			}
			else {
				transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		hide_lower_half();
		if (blocked_open && transform.rotation.eulerAngles.z == 0) {needs_to_open_asap = true;}
		if (blocked_closed && transform.rotation.eulerAngles.z != 0) {needs_to_close_asap = true;}
		if (needs_to_open_asap) { // If sets to open, check if visible. If it's not, makes it open btw.
			if (transform.rotation.eulerAngles.z == 0) {
				if (!transform.GetChild(0).transform.GetChild(0).renderer.isVisible && !transform.GetChild(0).transform.GetChild(1).renderer.isVisible) {
					transform.rotation = Quaternion.Euler(new Vector3(0,transform.rotation.eulerAngles.y,180));
					needs_to_open_asap = false;
				}
			}
			else {
				needs_to_open_asap =false;
			}
		}
		if (needs_to_close_asap) {
			// Rounding covers Euler readback that is not exactly 180, such as 179.9999.
			if (Mathf.RoundToInt(transform.rotation.eulerAngles.z) == 180) {
				if (!transform.GetChild(0).transform.GetChild(0).renderer.isVisible && !transform.GetChild(0).transform.GetChild(1).renderer.isVisible) {
					transform.rotation = Quaternion.Euler(new Vector3(0,transform.rotation.eulerAngles.y,0));
					needs_to_close_asap = false;
				}
			}
			else { needs_to_close_asap = false;}
		}
	}
}
