/*
 * Level 1 respawn built on s_respawn, whose Update counts to time_before_respawn and then calls
 * respawn. This Update plays "avatar_lower_map" once, when elapsed first passes 1 second. respawn
 * fades the player in, clears dead, puts the player at tbg2, resets and deactivates the jumper,
 * and sets chlg_part back to 1.
 */
using UnityEngine;

public class s_rspwn_lvl1 : s_respawn {
		public GameObject player;
		public GameObject jpr;
		public GameObject tbg2;
		public GameObject game;
		private bool has_animated;

	// Use this for initialization
	void Start () {
	}
	public override void respawn () {
		player.animation.Play("av_fadein");
		player.GetComponent<s_mapstate>().dead = false;
		player.transform.position = tbg2.transform.position;
		jpr.transform.position = jpr.GetComponent<jumpr_s>().initial_pos;
		jpr.GetComponent<jumpr_s>().current_spot_id = 0;
		// Reruns jumpr_s setup directly, then clears is_activated afterwards.
		jpr.GetComponent<jumpr_s>().Start();
		jpr.GetComponent<jumpr_s>().is_activated = false;
		jpr.SetActive(false);
		game.GetComponent<script_5x5>().chlg_part = 1;
	}

	// Update is called once per frame
	public override void Update () {
		// Rearms the animation once the base resets elapsed to 0 after a respawn.
		if (has_animated && elapsed < 1) {has_animated = false;}
		if (elapsed > 1 && !has_animated) {player.animation.Play("avatar_lower_map"); has_animated = true;}
		base.Update();
	}
}
