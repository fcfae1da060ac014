/*
 * Level 2 respawn using the same countdown, raising the map 1 second in. respawn fades in, has the
 * game's Labyrinthe teleport the player and move the jumper, and clears dead.
 */
using UnityEngine;

public class s_rspwn_lvl2 : s_respawn {
		public GameObject player;
		public GameObject jpr;
		public GameObject game;
		private bool has_animated;

	// Use this for initialization
	void Start () {
	}
	public override void respawn () {
		player.animation.Play("av_fadein");
		game.GetComponent<Labyrinthe>().tp_player();
		game.GetComponent<Labyrinthe>().move_jumpr();
		player.GetComponent<s_mapstate>().dead = false;
	}

	// Update is called once per frame
	public override void Update () {
		if (has_animated && elapsed < 1) {has_animated = false;}
		if (elapsed > 1 && !has_animated) {player.animation.Play("avatar_raise_map"); has_animated = true;}
		base.Update();
	}
}
