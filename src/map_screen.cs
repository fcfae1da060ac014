/*
 * Marks the player's cell on a map with the first child as a square footprint, colours it by
 * result, and blinks it a set number of times with a sound on each reappearance. trigger_blink
 * places the footprint, colours it and arms the blink, and Update then runs blink every frame
 * until the count is reached.
 */
using UnityEngine;

public class map_screen : MonoBehaviour {

	GameObject fb; // Footprint of the player.
	public int max_nb_of_cases_in_a_row;
	float fb_w;
	private float elapsed;
	public bool needs_to_blink;
	public float length_of_1_blink;
	public int blink_x_times;
	private int times_blinked = 0;
	public Color c_right;
	public Color c_wrong;
	public AudioSource right;
	public AudioSource wrong;
	public bool is_odd;

	// Use this for initialization
	void Start () {
		elapsed = 0;
		fb = transform.GetChild(0).gameObject;
		// Cell size as a fraction of the parent's local scale: 5 cells per row gives 0.2.
		fb_w = 1f/max_nb_of_cases_in_a_row;
		fb.transform.localScale = new Vector3(fb_w,fb_w,fb.transform.localScale.z);
	}	
	public void trigger_blink(int player_i, int player_j, string state) {
		needs_to_blink = true;
		times_blinked = 0;
		// Integer division: with 5 cells, 5/2 = 2, so the offset is (0.4, -0.4). Increasing i
		// moves the square left and increasing j moves it up.
		Vector3 offset = new Vector3(max_nb_of_cases_in_a_row/2 * fb_w,-(max_nb_of_cases_in_a_row/2) * fb_w,fb.transform.localPosition.z);
		if (is_odd) {fb.transform.localPosition = offset + new Vector3(-player_i * fb_w,player_j * fb_w,0);}
		else {fb.transform.localPosition = offset + new Vector3(-player_i * fb_w - fb_w/2,player_j * fb_w + fb_w/2,0);}
		if (state == "right") {
			fb.renderer.material.color = c_right;
		}
		if (state == "wrong") {
			fb.renderer.material.color = c_wrong;
		}
	}

	public void blink() {
		// The first half of each blink shows the square and the second half hides it. The sound
		// plays only on the frame it reappears, and comparing the colour to c_right selects which
		// sound. The reset frame changes nothing, and the square ends up hidden.
		if (times_blinked < blink_x_times) {
			if (elapsed < length_of_1_blink/2) {
				elapsed += Time.deltaTime;
				if (!fb.renderer.enabled) {
					fb.renderer.enabled = true;
					if (fb.renderer.material.color == c_right) {
						right.Play();
					}
					else {
						wrong.Play();
					}
				}
			}
			else if (elapsed < length_of_1_blink) {
				elapsed += Time.deltaTime;
				if (fb.renderer.enabled) {fb.renderer.enabled =false;}
			}
			else {
				elapsed =0;
				times_blinked ++;
			}
		}
		else {needs_to_blink = false;}
	}

	// Update is called once per frame
	void Update () {
		if (needs_to_blink) {blink();}
	}
}
