/*
 * Gives the player a map the first time they enter this trigger without already holding one. It
 * hides a marker object, can fire confetti, plays the raise-map animation, sets the player's
 * has_map flag and swaps the material on the hand-held map. Mouse look on the player and on the
 * main camera is turned off during the animation. Update turns it back on when the player's
 * animation stops, and only then sets has_been_used. After that, leaving the trigger plays the
 * optional follow-up animations once.
 */
using UnityEngine;

public class s_takemap : MonoBehaviour {

	public GameObject to_disappear;
	public GameObject to_look_at;
	public GameObject conf;

	public GameObject to_animate_after_use;
	public GameObject to_animate_2;
	/// <summary>
	/// Public so other scripts can read it; it becomes true when the raise-map animation has
	/// finished, not on entry.
	/// </summary>
	public bool has_been_used;
	/// <summary>
	/// True from the pickup until the player's animation ends; while true, both trigger handlers
	/// ignore the player.
	/// </summary>
	private bool is_being_used;
	private bool has_animated;

	private float elapsed;

	GameObject player;

	public Material newmap;

	// Use this for initialization
	void Start () {
		has_animated = false;
	}
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player"
		    && !has_been_used
		    && !is_being_used) {
			player = col.gameObject;
			// A player who already carries a map gets nothing, and this trigger stays unused for
			// them.
			if (!player.GetComponent<s_mapstate>().has_map) {
				if (conf != null) 
					conf.GetComponent<s_confettis_mp>().launch_particles();
				to_disappear.SetActive(false);
				is_being_used = true;
				player.animation.Play("avatar_raise_map");
				player.GetComponent<s_mapstate>().has_map = true;
				player.GetComponent<MouseLook>().enabled = false;
				Camera.main.GetComponent<MouseLook>().enabled = false;
				player.transform.FindChild("hand_origin/FBX_main/version003").gameObject.renderer.material = newmap;
			}
		}
	}
	void OnTriggerExit(Collider col) {
		if (col.gameObject.tag == "Player"
		    && has_been_used
		    && !is_being_used) {
			// has_animated limits the follow-up animations to a single play, even if the player
			// enters and leaves again.
			if (has_animated)
				return;
			if (to_animate_after_use != null)
				to_animate_after_use.animation.Play();
			if (to_animate_2 != null)
				to_animate_2.animation.Play();
			has_animated = true;
		}
	}

	private bool is_within_fov() {
		bool b = false;

		Vector3 obj_position = Camera.main.WorldToScreenPoint (to_look_at.transform.position);

		float x = obj_position.x / Screen.width;
		float y = obj_position.y / Screen.height;
		
		if (to_look_at.renderer.isVisible
		    && x > 0.05 && x < 0.95
		    && obj_position.z > 0
		    && y > 0.05 && y < 0.95
		    && obj_position.z > 0)
			b = true;

		return b;
	}

	// Update is called once per frame
	void Update () {
		// player is assigned on entry, and is_being_used can only be true after that.
		if (is_being_used && !player.animation.isPlaying) {
			player.GetComponent<MouseLook>().enabled = true;
			Camera.main.GetComponent<MouseLook>().enabled = true;
			has_been_used = true;
			is_being_used = false;
		}
	}
}
