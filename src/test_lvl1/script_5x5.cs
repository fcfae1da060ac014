/*
 * Scripts a 5x5 maze on top of Labyrinthe, in phases kept in lvl_part. In "lab", a reveal at cell
 * (3,0) moves the player onto the fake-win platform; any other cell queues a respawn. In
 * "lab_nosolve", falling more than 2 units below toboggan_1 carries the player to toboggan_2 and
 * into the challenge room. In "challenge_room", stages show the jumpr and unlock walls until the
 * lift rises past a set height and play returns to "lab". Update runs the base maze logic only in
 * the two maze phases.
 */
using UnityEngine;

public class script_5x5 : Labyrinthe {

	map_screen m_screen;

	public Material[] maps;

	GameObject map;
	GameObject lift;
	GameObject tbg_1;
	GameObject tbg_2;
	GameObject c_win;
	GameObject c_fakewin;
	GameObject transit;
	/// <summary>
	/// Set by a wrong reveal; Update respawns the player and clears it only after the map screen's
	/// blink has finished.
	/// </summary>
	bool needs_to_tp_player;
	
	GameObject[] particles_win;
	public GameObject transition;
	public AudioSource win_audio;

	public GameObject spot_1;
	public GameObject spot_2;
	public GameObject spot_3;

	GameObject door1;
	GameObject door2;
	GameObject door4;

	GameObject jumpr_challenge;

	GameObject c_t;
	GameObject c_l;

	jumpr_s jumpr_s;

	/// <summary>
	/// Compared as a string; only "lab", "lab_nosolve" and "challenge_room" are acted on.
	/// </summary>
	[HideInInspector]
	public string lvl_part;

	[HideInInspector]
	public int chlg_part;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		// Every wall starts open, then wall_s flags fix chosen walls. The listed floor tiles lose
		// both renderer and collider, so they are invisible and not solid.
		open_all(array_wall_h);
		open_all(array_wall_v);

		Screen.showCursor = false;

		lvl_part = "lab";

		door1 = GameObject.Find("door1");
		door2 = GameObject.Find("door2");
		door4 = GameObject.Find("door4");

		jumpr_challenge = GameObject.Find("jumpr");
		this.jumpr_s = jumpr_challenge.GetComponent<jumpr_s>();
		this.jumpr_s.Moves = jumpr_s.moves.to_spots;
		jumpr_challenge.SetActive(false);

		chlg_part = 1;

		array_wall_v[2,0].GetComponent<wall_s>().blocked_open = true;
		array_wall_v[3,0].GetComponent<wall_s>().blocked_open = true;
		array_wall_v[0,3].GetComponent<wall_s>().blocked_open = true;
		array_wall_h[3,0].GetComponent<wall_s>().blocked_closed = true;

		array_floor[2,3].renderer.enabled = false;
		array_floor[2,3].collider.enabled = false;
		array_floor[0,3].renderer.enabled = false;
		array_floor[0,3].collider.enabled = false;

		array_floor[1,2].renderer.enabled = false;
		array_floor[1,2].collider.enabled = false;
		array_floor[3,2].renderer.enabled = false;
		array_floor[3,2].collider.enabled = false;

		array_floor[2,1].renderer.enabled = false;
		array_floor[2,1].collider.enabled = false;
		array_floor[0,1].renderer.enabled = false;
		array_floor[0,1].collider.enabled = false;

		array_floor[1,0].renderer.enabled = false;
		array_floor[1,0].collider.enabled = false;
		array_floor[3,0].renderer.enabled = false;
		array_floor[3,0].collider.enabled = false;

		// The extra hidden tiles in index 4 apply only when the base class reports a width of 5.
		if (labyrinth_width == 5) {
			array_floor[1,4].renderer.enabled = false;
			array_floor[1,4].collider.enabled = false;
			array_floor[3,4].renderer.enabled = false;
			array_floor[3,4].collider.enabled = false;

			array_floor[4,3].renderer.enabled = false;
			array_floor[4,3].collider.enabled = false;
			array_floor[4,1].renderer.enabled = false;
			array_floor[4,1].collider.enabled = false;
		}

		map = player.transform.FindChild("hand_origin/FBX_main/version003").gameObject;
		m_screen = GameObject.Find("m_screen").GetComponent<map_screen>();
		lift = GameObject.Find ("lift mark");
		tbg_1 = GameObject.Find ("toboggan_1");
		tbg_2 = GameObject.Find ("toboggan_2");
		c_t = GameObject.Find ("cylindre_sol_t");
		c_l = GameObject.Find ("cylindre_sol_lift");
		c_win = GameObject.Find ("cylindre_sol_win");
		c_fakewin = GameObject.Find ("cylindre_sol_fakewin");
		particles_win = GameObject.FindGameObjectsWithTag("pwin_lvl1");
		transit = GameObject.Find ("transition");
		map.renderer.material = maps[0];
		transit.SetActive(false);
		// lvl_part is "lab" at this point, so c_t ends up active.
		c_t.SetActive(false);
		if (lvl_part == "lab")
			c_t.SetActive(true);
		c_l.SetActive(true);
	}
	
	public override void Reveal () {
		if (lvl_part != "lab")
			return;
		// Cell (3,0) is the only right answer. Any other reveal in "lab" shows the wrong blink and
		// queues a respawn.
		if (player_i == 3
		    && player_j == 0) {
			m_screen.trigger_blink(player_i, player_j, "right");
			// pos keeps the player's offset from c_win, so the move to c_fakewin keeps their place
			// relative to the platform. The animation, sound and transition start inside the loop,
			// once per tagged particle object.
			Vector3 pos = ppos - c_win.transform.position;
			foreach (GameObject part in particles_win) {
				part.particleSystem.Play();
				c_fakewin.transform.parent.gameObject.animation.Play();
				win_audio.Play();
				transit.SetActive(true);
			}
			player.transform.position = c_fakewin.transform.position + pos;
			lvl_part = "lab_nosolve";
		}
		else {
			m_screen.trigger_blink(player_i, player_j, "wrong");
			needs_to_tp_player = true;
		}
	}
	Vector3 ppos;

	public override void Update () {
		if (lvl_part == "lab" || lvl_part == "lab_nosolve")
			base.Update();
		ppos = player.transform.position;
		if (lvl_part == "lab_nosolve") {
			// Same offset idea: the player keeps their position relative to toboggan_1 when moved
			// to toboggan_2. cr_windowdoor is also set to a fixed local position.
			Vector3 pos = ppos - tbg_1.transform.position;
			if (ppos.y < tbg_1.transform.position.y - 2f) {
				GameObject.Find ("cr_windowdoor").transform.localPosition = new Vector3(3.159f, 22.950f, -57.853f);
				player.transform.position = tbg_2.transform.position + pos;
				lvl_part = "challenge_room";
				c_l.SetActive(false);
				c_t.SetActive(true);
			}
		}
		if (lvl_part == "challenge_room") {
			// Stage 1 needs the player below y 0 and more than 2 units past door1 on z before the
			// jumpr appears. Later stages advance past door2 and door4 on x, and stage 4 forces
			// two walls open. Several stages can advance in one frame.
			if (chlg_part == 1
				&& ppos.y < 0f) {
				if (ppos.z > this.door1.transform.position.z + 2f) {
					chlg_part = 2;
					this.jumpr_challenge.SetActive(true);
				}
			}
			if (chlg_part == 2)	{
				if (ppos.x > this.door2.transform.position.x + 1f) {
					chlg_part = 3;
				}
			}
			if (chlg_part == 3) {
				if (ppos.x > this.door4.transform.position.x + 1f) {
					chlg_part = 4;
					array_wall_h[1,1].GetComponent<wall_s>().blocked_open = true;
					array_wall_v[1,2].GetComponent<wall_s>().blocked_open = true;
				}
			}
			// Checked on every challenge frame whatever the stage. Once the lift's local height
			// exceeds 15.020, the player is unparented, the lift script is disabled, listed walls
			// are unlocked with wall_h[3,0] forced open, and play returns to "lab".
			if (lift.transform.localPosition.y > 15.020f) {
				player.transform.parent = null;
				lift.GetComponent<doublevswitch_lift>().enabled = false;
				array_wall_h[3,0].GetComponent<wall_s>().blocked_open = true;
				array_wall_h[3,0].GetComponent<wall_s>().blocked_closed = false;
				array_wall_h[2,0].GetComponent<wall_s>().blocked_closed = false;
				array_wall_h[2,1].GetComponent<wall_s>().blocked_closed = false;
				array_wall_v[2,3].GetComponent<wall_s>().blocked_closed = false;
				array_wall_v[2,2].GetComponent<wall_s>().blocked_closed = false;
				array_wall_v[1,1].GetComponent<wall_s>().blocked_closed = false;

				c_l.SetActive (true);
				c_l.transform.rotation = Quaternion.identity;
				
				lvl_part = "lab";
			}
		}
		
				
		// After the blink, Spawn_player is called with fixed arguments. The player is then shifted
		// by a quarter of the floor's x and z scale and turned 45 degrees on y.
		if (needs_to_tp_player && !m_screen.needs_to_blink) {
			Spawn_player(3, 0, 2,1);
			player.transform.position += new Vector3(floor.transform.localScale.x / 4, 0,
			                                         floor.transform.localScale.z / 4);
			player.transform.eulerAngles += new Vector3 (0, 45, 0);
			needs_to_tp_player = false;
		}
	}
}
