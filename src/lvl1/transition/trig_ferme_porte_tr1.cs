/*
 * On player entry, enables a blocking collider and plays the door-closing animation. Update then
 * plays soundclosed when the animation stops, and loads scene SwitchToSceneNb after the sound
 * ends.
 */
using UnityEngine;

public class trig_ferme_porte_tr1 : MonoBehaviour {

	public GameObject to_animate;
	public GameObject collider_dontleave;
	public AudioSource soundclosed;

	bool has_been_triggered;
	bool needs_to_switch_after_sound;

	public int SwitchToSceneNb;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			collider_dontleave.SetActive(true);
			to_animate.animation.Play("porte_nextmaze2");
			has_been_triggered = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// needs_to_switch_after_sound also acts as a guard, so the sound is started only once.
		if (has_been_triggered
		    && !to_animate.animation.isPlaying
		    && !needs_to_switch_after_sound) {
			needs_to_switch_after_sound = true;
			soundclosed.Play();
		}
		if (needs_to_switch_after_sound
		    && !soundclosed.isPlaying) {
			needs_to_switch_after_sound = false;
			Application.LoadLevel(SwitchToSceneNb);
		}
	}
}
