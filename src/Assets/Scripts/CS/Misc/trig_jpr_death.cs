/*
 * Kills the player on entry while the jumpr is activated: flags them dead, plays the death
 * animation and a sound at the camera. Update then waits for that animation to end, moves the
 * player 3 units above death_spawn, starts its respawn countdown and plays the reset animation.
 */
using UnityEngine;

public class trig_jpr_death : MonoBehaviour {

	bool death_triggered;
	GameObject d_spwn;
	GameObject player;
	GameObject jpr;
	public AudioClip seen_jumpr;

	// Use this for initialization
	void Start () {
		d_spwn = GameObject.Find("death_spawn");
		jpr = GameObject.Find ("jumpr");
	}
	
	void OnTriggerEnter(Collider col) {
		if (!jpr.GetComponent<jumpr_s>().is_activated)
			return;
		if (col.gameObject.tag == "Player") {
			player = col.gameObject;
			player.GetComponent<s_mapstate>().dead = true;
			col.animation.Play("avatar_jpr_death");
			death_triggered = true;
			AudioSource.PlayClipAtPoint(seen_jumpr, Camera.main.transform.position);
			Debug.Log("oké");
		}
	}

	// Update is called once per frame
	void Update () {
		if (death_triggered
		    && !player.animation.isPlaying) {
			Debug.Log("là aussi");
			death_triggered = false;
			player.transform.position = d_spwn.transform.position +
				new Vector3(0f,3f,0f);
			d_spwn.GetComponent<s_respawn>().countdown_started = true;
			player.animation.Play("avatar_reset");
		}
	}
}
