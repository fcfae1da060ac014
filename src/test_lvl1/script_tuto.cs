/*
 * Runs a three-step tutorial maze on Labyrinthe, where each Reveal is checked against one expected
 * cell: (1,0), then (2,1), then (2,2). A right answer raises the matching liftable wall through
 * its door_switch and shows the right blink. For the first two steps it also advances the step and
 * swaps the hand-held map to the next material. A wrong cell only shows the wrong blink. Update
 * loads scene 1 once the player passes z 45 during step 3.
 */
using UnityEngine;

public class script_tuto : Labyrinthe {

	string tuto_part;
	door_switch switch_1;
	door_switch switch_2;
	door_switch switch_3;

	map_screen m_screen;

	GameObject map;
	/// <summary>
	/// Needs at least three materials: Start uses index 0, and Reveal uses 1 and 2.
	/// </summary>
	public Material[] maps;

	public override void Start () {
		base.Start();
		open_all(array_wall_h);
		open_all(array_wall_v);

		array_wall_h[2,1].GetComponent<wall_s>().blocked_closed = true;

		tuto_part = "step_1";

		switch_1 = GameObject.Find("liftable_wall_1").GetComponent<door_switch>();
		switch_2 = GameObject.Find("liftable_wall_2").GetComponent<door_switch>();
		switch_3 = GameObject.Find("liftable_wall_3").GetComponent<door_switch>();

		m_screen = GameObject.Find("m_screen").GetComponent<map_screen>();

		map = player.transform.FindChild("hand_origin/FBX_main/version003").gameObject;
		map.renderer.material = maps[0];
	}

	public override void Reveal () {
		switch (tuto_part) {
		case "step_1":
			if (player_i == 1
			    && player_j == 0) {
				switch_1.current_state = "on";
				tuto_part = "step_2";
				map.renderer.material = maps[1];
				m_screen.trigger_blink(player_i, player_j, "right");
			}
			else {
				m_screen.trigger_blink(player_i, player_j, "wrong");
			}
			break;
		case "step_2":
			if (player_i == 2
			    && player_j == 1) {
				switch_2.current_state = "on";
				tuto_part = "step_3";
				map.renderer.material = maps[2];
				m_screen.trigger_blink(player_i, player_j, "right");
			}
			else {
				m_screen.trigger_blink(player_i, player_j, "wrong");
			}
			break;
		case "step_3":
			if (player_i == 2
			    && player_j == 2) {
				switch_3.current_state = "on";
				m_screen.trigger_blink(player_i, player_j, "right");
			}
			else {
				m_screen.trigger_blink(player_i, player_j, "wrong");
			}
			break;
		}
	}

	/// <summary>
	/// With no base call, the inherited Shuffle behavior does not run for this level.
	/// </summary>
	public override void Shuffle() {
	}

	public override void Update() {
		base.Update();
		if (player.transform.position.z > 45f
			&& tuto_part == "step_3")
			Application.LoadLevel(1);
	}

}
