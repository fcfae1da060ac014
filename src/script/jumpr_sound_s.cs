/*
 * Plays a sound at the camera and a random animation on to_animate when the jumpr_s on the same
 * object becomes visible, using its own copy of the visibility edge detection. A sighting counts
 * only if the enemy moved more than min_distance_btw_sounds since the last one, a ray from the
 * player hits a jumpr-tagged collider first, and no animation is playing. The position is recorded
 * either way, and nothing runs while the player's s_mapstate reports dead.
 */
using UnityEngine;

public class jumpr_sound_s : MonoBehaviour {

	public AudioClip seen_jumpr;
	public GameObject to_animate;
	public float min_distance_btw_sounds;
	private jumpr_s script;
	private bool last_visibility_state;
	private bool visibility_state;
	private bool needs_to_play;
	private Vector3 last_seen_position;
	public int nb_of_anims;
	// Use this for initialization
	void Start () {
		script = GetComponent<jumpr_s>();
		visibility_state = script.jumpr_is_visible;
		
		// Starts 2 units away, so the first sighting passes the distance test whenever
		// min_distance_btw_sounds is below 2.
		last_seen_position = transform.position + Vector3.right * 2;
		to_animate.animation.Play("Take 001");
	}

	
	public bool was_just_seen(){
		last_visibility_state = visibility_state;
		visibility_state = script.jumpr_is_visible;

		if (visibility_state && ! last_visibility_state){
			return true;
		}
		return false;
	}

	public void animate(){
		// Scales a random value by nb_of_anims and truncates it; indexes above 4 fall to default
		// and play nothing.
		int anim_index = (int) (Random.value*nb_of_anims);
		switch (anim_index) {
		case 0:	to_animate.animation.Play("Take 001");break;
		case 1:	to_animate.animation.Play("jpr_test_1");break;
		case 2:	to_animate.animation.Play("jpr_test_2");break;
		case 3:	to_animate.animation.Play("jpr_test_3");break;
		case 4:	to_animate.animation.Play("jpr_test_6");break;
		default:break;
		
		}
	}
	// Update is called once per frame
	void Update () {
		if (script.player.GetComponent<s_mapstate>().dead)
			return;
		if (was_just_seen()) {
			RaycastHit hitInfo;
			if (Vector3.Distance(last_seen_position, transform.position) > min_distance_btw_sounds &&
			    Physics.Raycast(script.player.transform.position, transform.position - script.player.transform.position, out hitInfo)
			    && hitInfo.collider.gameObject.tag == "jumpr" 
			    && !to_animate.animation.isPlaying)
			{
				AudioSource.PlayClipAtPoint(seen_jumpr, Camera.main.transform.position);
				animate();
				needs_to_play = false;
				last_seen_position = transform.position;
            } else {
				last_seen_position = transform.position;
			}
		}
		if (!script.jumpr_is_visible) {
			needs_to_play = false;
		}

		if (needs_to_play && script.jumpr_is_visible) {
			AudioSource.PlayClipAtPoint(seen_jumpr, Camera.main.transform.position);
			animate();
			needs_to_play = false;
		}

	}



}
