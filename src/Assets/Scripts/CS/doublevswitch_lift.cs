/*
 * Drives a lift from two switches. Each frame Update reads both vswitch_s states, picks a target
 * height (upto_1 for A, upto_2 for B, upto_1and2 for both) and sets current_state.
 * take_care_of_door moves the lift toward that target and sets motion flags. take_care_of_sound
 * turns those flags into one-shot arrival sounds and looping travel sounds. Sound runs before the
 * move within a frame, so it reacts to the previous frame's motion.
 */
using UnityEngine;

public class doublevswitch_lift : MonoBehaviour {

	public GameObject door;
	public GameObject switch_a;
	public GameObject switch_b;

	/// <summary>
	/// Overwritten by Update whenever a switch is on; it holds the current target offset above the
	/// start height.
	/// </summary>
	public float door_upto;
	public float upto_1;
	public float upto_2;
	public float upto_1and2;

	public float door_speed;

	private float elapsed;
	public string current_state = "off";
	private float door_initial_pos;

	public AudioSource s_up;
	public AudioSource s_down;
	public AudioSource s_going_up;
	public AudioSource s_going_down;

	/// <summary>
	/// Latches so s_up and s_down play once per arrival; each resets when the lift leaves that
	/// state.
	/// </summary>
	private bool s_up_has_played;
	private bool s_down_has_played;

	private bool is_going_up;
	private bool is_going_down;
	
	private bool is_up;
	private bool is_down;

	private vswitch_s sw_a;
	private vswitch_s sw_b;

	void Start () {
		elapsed = 0f;
		door_initial_pos = door.transform.position.y;
		s_up_has_played = false;
		s_down_has_played = false;
		is_up = false;
		is_down = false;
		is_going_up = false;
		is_going_down = false;

		sw_a = switch_a.GetComponent<vswitch_s> ();
		sw_b = switch_b.GetComponent<vswitch_s> ();
	}

	void take_care_of_door() {
		if (current_state == "on") {
			if (door.transform.position.y
			    < door_initial_pos + door_upto) {
				door.transform.position +=
					new Vector3(0, door_speed * Time.deltaTime, 0);
				is_going_up = true;
				is_going_down = false;
			}
			else {
				is_going_up = false;
				if (Mathf.Abs(door.transform.position.y
				              - (door_initial_pos + door_upto))
				    < door_speed * Time.deltaTime)
					door.transform.position =
						new Vector3 (door.transform.position.x,
						             door_initial_pos + door_upto,
						             door.transform.position.z);
				else
					door.transform.position +=
						new Vector3(0, -door_speed * Time.deltaTime, 0);
			}
		}
		// Lowering continues while y is at or above the start, so the lift stops up to one step
		// below it before is_down is set.
		if (current_state == "off"
		    && door.transform.position.y >= door_initial_pos) {
			door.transform.position +=
				new Vector3(0, -door_speed * Time.deltaTime, 0);
			is_going_up = false;
			is_going_down = true;
			is_down = false;
		}
		else if (current_state == "off") {
			is_going_down = false;
			is_down = true;
		}
	}
	void take_care_of_sound () {
		if (is_up
		    && s_up != null) {
			if (!s_up_has_played) {
				s_up.Play();
				s_up_has_played = true;
			}
		}
		else
			s_up_has_played = false;
		if (is_down
		    && s_down != null) {
			if (!s_down_has_played) {
				s_down.Play();
				s_down_has_played = true;
			}
		}
		else
			s_down_has_played = false;
		if (s_going_up != null) {
			if (is_going_up == true) {
				if (!s_going_up.isPlaying)
					s_going_up.Play();
			}
			else {
				if (s_going_up.isPlaying)
					s_going_up.Stop();
			}
		}
		if (s_going_down != null) {
			if (is_going_down == true) {
				if (!s_going_down.isPlaying)
					s_going_down.Play();
			}
			else {
				if (s_going_down.isPlaying)
					s_going_down.Stop();
			}
		}
	}
	// Update is called once per frame
	void Update () {
		// Exact float equality; it holds only when the snap in take_care_of_door has placed the
		// lift exactly at upto_1and2.
		if (door.transform.position.y == door_initial_pos + upto_1and2)
			is_up = true;
		else
			is_up = false;
		take_care_of_sound();
		take_care_of_door();
		// Later checks override earlier ones. With both switches on, the first two blocks set
		// upto_1 then upto_2, and the third settles on upto_1and2. With both off, the last block
		// forces "off".
		if (sw_a.current_state == "on") {
			current_state = "on";
			door_upto = upto_1;
		}
		else if (door.transform.position.y > door_initial_pos + upto_1
		         && sw_b.current_state == "off")
			current_state = "off";
		if (sw_b.current_state == "on") {
			current_state = "on";
			door_upto = upto_2;
		}
		else if (door.transform.position.y > door_initial_pos + upto_2
		         && sw_a.current_state == "off")
			current_state = "off";
		if (sw_a.current_state == "on" && sw_b.current_state == "on") {
			current_state = "on";
			door_upto = upto_1and2;
		}
		if (sw_a.current_state == "off" && sw_b.current_state == "off") {
			current_state = "off";
		}
	}
}
