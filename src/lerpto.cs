using UnityEngine;

public class lerpto : MonoBehaviour {

	// Script that makes the avatar turn to the objects currently looked at.
	public GameObject t;
	public GameObject next_avatar;
	public GameObject to_animate_after; // Anim to play after disabling the avatar.
	private GameObject avatar;
	private GameObject cam;

	public float lerp_time;
	private float elapsed;
	private Quaternion initial_rot;
	private Quaternion initial_cam_rot;
	private Vector3 initial_pos;

	private bool lerp_triggered;
	public bool lerp_only_position; // Chooses between look at or simply go at specified position.
	public bool only_if_hasmap;	// Needs to be true for this event to trigger.
	public bool only_if_NOThasmap;	// Needs to be false for this event to trigger.

	// Use this for initialization
	void Start () {
		// Starting past lerp_time keeps Update idle until a trigger entry resets elapsed to zero.
		elapsed = lerp_time + 1;
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			avatar = col.gameObject;
			cam = avatar.transform.FindChild("Main Camera").gameObject;
			// Both map checks run before the start state is captured, so a rejected entry leaves
			// any lerp untouched.
			if (only_if_hasmap && !avatar.GetComponent<s_mapstate>().has_map) {
        	    return;
        	}
			if (only_if_NOThasmap && avatar.GetComponent<s_mapstate>().has_map) {
                return;
            }
			initial_cam_rot = cam.transform.rotation;
			initial_rot = avatar.transform.rotation;
			initial_pos = avatar.transform.position;
			elapsed = 0f;
			// Mouse look is turned off only when rotating, so it cannot fight the interpolated
			// camera rotation.
			if (!lerp_only_position) {cam.GetComponent<MouseLook>().enabled = false;}
			lerp_triggered = true;

		}
	}

	void Lerp_now() {
		if (elapsed < lerp_time) {
			elapsed += Time.deltaTime;
			// On the last step elapsed/lerp_time can exceed 1, e.g. 2.01/2; Quaternion.Lerp and
			// Vector3.Lerp clamp it to 1.
			avatar.transform.rotation = Quaternion.Lerp(initial_rot,t.transform.rotation,elapsed/lerp_time);
			cam.transform.rotation = Quaternion.Lerp(initial_cam_rot,t.transform.rotation,elapsed/lerp_time);
			avatar.transform.position = Vector3.Lerp(initial_pos,t.transform.position,elapsed/lerp_time);
		}
		else if (lerp_triggered) {
			// Hands control to next_avatar and disables this trigger, so the handover runs only
			// once.
			avatar.SetActive(false);
			next_avatar.SetActive(true);
			if (to_animate_after != null) {to_animate_after.animation.Play();}
			gameObject.SetActive(false);
		}
	}

	void Lerp_position() {
		if (elapsed < lerp_time) {
			elapsed += Time.deltaTime;
			avatar.transform.position = Vector3.Lerp(initial_pos,t.transform.position,elapsed/lerp_time);
		}
		else if (lerp_triggered) {
			// Yaw is read before deactivating, so the next avatar keeps the facing direction with
			// pitch and roll zeroed.
			float rotation = avatar.transform.eulerAngles.y;
			avatar.SetActive(false);
			next_avatar.SetActive(true);
			next_avatar.transform.eulerAngles = new Vector3(0,rotation,0);
			if (to_animate_after != null) {to_animate_after.animation.Play();}
			gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		if (lerp_only_position) {
			Lerp_position();
		}
		else {
			Lerp_now();
		}
	}
}
