/*
 * One-shot trigger. A Player that still has its map plays "avatar_lower_map" with mouse look
 * frozen on the player and the main camera. When that animation stops, Update reveals to_appear,
 * restores look, clears has_map, plays this object's animation and the optional extras.
 * has_been_used and is_being_used block re-entry.
 */
using UnityEngine;

public class s_dropmap : MonoBehaviour {

	public GameObject to_appear;
	public GameObject to_look_at;
	public GameObject pointlight;
	public GameObject to_animate_after_use;
	public bool has_been_used;
	private bool is_being_used;
	private float elapsed;
	private GameObject player;
	// Use this for initialization
	void Start () {
		to_appear.SetActive(false);
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player" && !has_been_used && !is_being_used) {
			player = col.gameObject;
			// A player without the map starts nothing, and a later entry can still succeed because
			// has_been_used stays false.
			if (player.GetComponent<s_mapstate>().has_map) {
				is_being_used = true;
				player.animation.Play("avatar_lower_map");
				player.GetComponent<MouseLook>().enabled = false;
				Camera.main.GetComponent<MouseLook>().enabled = false;
			}
		}
	}
	bool is_within_fov() { // Used to see if the object to look at is in the screen.
		Vector3 onScreen = Camera.main.WorldToScreenPoint(to_look_at.transform.position);
		float x = onScreen.x / Screen.width;
		float y = onScreen.y / Screen.height;
		// Requires a 5% screen margin on each side and a positive z, meaning in front of the
		// camera. On a 1920-pixel width, x must fall between 96 and 1824.
		if (to_look_at.renderer.isVisible && x > 0.05 && x < 0.95 && onScreen.z > 0 && y > 0.05 && y < 0.95 && onScreen.z > 0) {
			return true;
		} else {
			return false;
		}
	}

	// Update is called once per frame
	void Update () {
		// Polled every frame until the player's animation finishes.
		if (is_being_used && !player.animation.isPlaying) {
			to_appear.SetActive(true);
			player.GetComponent<MouseLook>().enabled = true;
			Camera.main.GetComponent<MouseLook>().enabled = true;
			player.GetComponent<s_mapstate>().has_map = false;
			has_been_used = true;
			is_being_used = false;
			animation.Play();
			if (pointlight != null) {
				pointlight.SetActive(false);
			}
			if (to_animate_after_use != null) {
				to_animate_after_use.animation.Play();
			}
		}
	}
}
