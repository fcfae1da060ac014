/*
 * Plays footstep sounds based on how far the object moved in each physics step, and only while
 * horizontal or vertical input is held.
 */
using UnityEngine;

public class steps_sounds : MonoBehaviour {

	private Vector3 current_pos;
	private Vector3 previous_pos;

	[HideInInspector]
	public float d_since_last_frame;

	[HideInInspector]
	public float d_since_last_sound;
	public float d_between_sounds;

	// Use this for initialization
	void Start () {
		current_pos = transform.position;
		previous_pos = current_pos;
	}

	void FixedUpdate() {
		previous_pos = current_pos;
		current_pos = transform.position;
		d_since_last_frame = Vector3.Distance(current_pos, previous_pos);
		if (Mathf.Abs(Input.GetAxis("Horizontal")) < 0.1f
		    && Mathf.Abs(Input.GetAxis("Vertical")) < 0.1f)
			return;

		// Steps of 0.18 or more are skipped entirely. Steps of 0.05 or less reset the tally, and
		// replay the sound only if more than 1 unit had built up.
		if (d_since_last_frame < 0.18) {
			d_since_last_sound += d_since_last_frame;
			if (d_since_last_frame <= 0.05) {
				if (d_since_last_sound > 1f)
					audio.Play();
				d_since_last_sound = 0f;
			}
			if (d_since_last_sound > d_between_sounds && !audio.isPlaying) {
				audio.Play();
				d_since_last_sound = 0;
			}
		}
	}
}
