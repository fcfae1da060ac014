using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	/// <summary>
	/// This is tuto2_script with what it uses: two map materials, a lift with a 2 s "lift_up" clip,
	/// and confetti with two particle systems.
	/// </summary>
	static tuto2_script Tuto2()
	{
		tuto2_script lab = Scene.Lab<tuto2_script>(4, 4);
		lab.maps = new[] { new Material(), new Material() };
		lab.lift = Scene.Make("lift");
		lab.lift.With<Animation>().Clip("lift_up", 2);
		lab.confettis = Scene.Make("confettis");
		lab.confettis.With<s_confettis_mp>().particles = new[] { Scene.Make("p1").With<ParticleSystem>(), Scene.Make("p2").With<ParticleSystem>() };
		return lab;
	}

	[Fact]
	public void J02_reveal_on_the_map()
	{
		GameObject player = Scene.Player(15, 1, 5);
		tuto2_script lab = Tuto2();
		map_screen m = Scene.MapScreen();
		Renderer fb = m.transform.GetChild(0).renderer;
		// The footprint starts hidden, so the blink count below starts from off.
		fb.enabled = false;
		ParticleSystem[] parts = lab.confettis.GetComponent<s_confettis_mp>().particles;
		Engine.Frame(0.1f);
		// Particle 0 is started by hand. After the right answer it must have stopped while
		// particle 1 plays.
		parts[0].Play();
		Scene.Run(4.5f);
		// Outside the grid (z −5), pressing M must not start a blink.
		player.Go(15, 1, -5);
		Scene.Press(KeyCode.M);
		Assert.False(m.needs_to_blink);
		player.Go(15, 1, 5);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.green, fb.material.color);
		// The offset fits x = 0.5 − (i + 0.5)/4 and y = (j + 0.5)/4 − 0.5. For room (1, 0) that
		// gives 0.5 − 0.375 = 0.125 and 0.125 − 0.5 = −0.375.
		Assert.Equal(new Vector3(0.125f, -0.375f, 0), fb.transform.localPosition);
		// Counting starts from the state right after the press, so a blink already lit counts
		// once.
		int lit = fb.enabled ? 1 : 0, sounds = m.right.isPlaying ? 1 : 0;
		// 30 frames of 0.1 s give 3 s, well past two blinks of 0.4 s. The footprint must come on
		// exactly twice and the right sound be heard on two sampled frames.
		for (int f = 0; f < 30; f++)
		{
			bool was = fb.enabled;
			Engine.Frame(0.1f);
			if (fb.enabled && !was) lit++;
			if (m.right.isPlaying) sounds++;
		}
		Assert.Equal(2, lit);
		Assert.Equal(2, sounds);
		Assert.False(m.wrong.isPlaying);
		Assert.False(m.needs_to_blink);
		Assert.False(parts[0].isPlaying);
		Assert.True(parts[1].isPlaying);
	}

	[Fact]
	public void J04_tutorial_level()
	{
		GameObject player = Scene.Player(5, 1, 5);
		script_tuto lab = Scene.Lab<script_tuto>(3, 3);
		lab.maps = new[] { new Material(), new Material(), new Material() };
		map_screen m = Scene.MapScreen();
		// The level looks the doors up by the names liftable_wall_1 to liftable_wall_3. Each door
		// must end near door_upto 4.
		door_switch[] doors = new door_switch[3];
		for (int n = 0; n < 3; n++)
		{
			doors[n] = Scene.Make("liftable_wall_" + (n + 1)).With<door_switch>();
			doors[n].door = Scene.Make("door", parent: doors[n].gameObject);
			doors[n].door_upto = 4;
			doors[n].door_speed = 2;
		}
		Engine.Frame(0.1f);
		Assert.Same(lab.maps[0], player.Map().material);
		// The vertical walls are at 180 after the first frame. Wall [2, 1] reads 0 only after the
		// second.
		Assert.All(lab.array_wall_v.Cast<GameObject>().Where(w => w != null), w => Assert.Equal(180, w.Z()));
		Engine.Frame(0.1f);
		Assert.Equal(0, lab.array_wall_h[2, 1].Z());
		// z 50 is past the three rows. Leaving before the route is done must not load the next
		// level.
		player.Go(5, 1, 50);
		Engine.Frame(0.1f);
		Assert.Equal(0, Application.loadedLevel);

		// These are room centres in answer order, and colours gives the expected footprint for
		// each. The 2.5 s wait lets the blink and the sound finish before the next press.
		float[,] steps = { { 5, 5 }, { 15, 5 }, { 5, 15 }, { 25, 15 }, { 25, 25 } };
		string[] colours = { "wrong", "right", "wrong", "right", "right" };
		for (int s = 0; s < 5; s++)
		{
			player.Go(steps[s, 0], 1, steps[s, 1]);
			Engine.Frame(0.1f);
			Scene.Press(KeyCode.M);
			Assert.Equal(colours[s] == "right" ? Color.green : Color.red, m.Footprint());
			Scene.Run(2.5f);
		}
		Assert.All(doors, d => Assert.Equal("on", d.current_state));
		Assert.All(doors, d => Assert.InRange(d.door.transform.position.y, 4, 4.3f));
		Assert.Same(lab.maps[2], player.Map().material);
		// Once the route is complete, leaving the grid loads level 1.
		player.Go(25, 1, 50);
		Engine.Frame(0.1f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void J07_tutorial_2()
	{
		GameObject player = Scene.Player(5, 1, 5);
		tuto2_script lab = Tuto2();
		map_screen m = Scene.MapScreen();
		// This trigger box at x 50 swaps the player's map to maplvl1 on entry.
		Scene.Box("toboggan", 50, 0, 0, 2, trigger: true).With<tuto2_tobogan_trig>().maplvl1 = new Material();
		Engine.Frame(0.1f);
		Assert.Same(lab.maps[0], player.Map().material);
		Assert.All(lab.array_wall_h.Cast<GameObject>().Where(w => w != null), w => Assert.Equal(180, w.Z()));
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.red, m.Footprint());
		Scene.Run(2);
		// At y −3, below the floors, pressing M must not start a blink.
		player.Go(15, -3, 5);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.M);
		Assert.False(m.needs_to_blink);
		player.Go(15, 1, 5);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.green, m.Footprint());
		// The right answer hides floor [1, 0], plays the lift clip and starts the confetti.
		Assert.False(lab.array_floor[1, 0].activeSelf);
		Assert.True(lab.lift.animation.isPlaying);
		Assert.True(lab.confettis.GetComponent<s_confettis_mp>().particles[0].isPlaying);
		player.Go(50, 0, 0);
		Engine.Frame(0.1f);
		Assert.Same(GameObject.Find("toboggan").GetComponent<tuto2_tobogan_trig>().maplvl1, player.Map().material);
	}

	[Fact]
	public void J09_preprod_level()
	{
		GameObject player = Scene.Player(15, 1, 15);
		lvl_preprod_script lab = Scene.Lab<lvl_preprod_script>(4, 4);
		GameObject lh = Scene.Make("lighthouse", 20, 0, 20);
		// The lighthouse script is disabled, so only the level acts on it. The level still has to
		// set its labyrinthe.
		lh.With<lighthouse_s>().enabled = false;
		Scene.Make("lighthouse_2").With<lighthouse_s>().enabled = false;
		GameObject ld = Scene.Make("LDpreprod", 0, -4, 0), ld2 = Scene.Make("LDpreprod2", 100, 0, 0);
		// The lift sits under LDpreprod at y −10. Rising by 10 at speed 5 takes 2 s and brings it
		// to y 0.
		lift_s lift = Scene.Box("lift", 15, -10, 15, 4, true, ld).With<lift_s>();
		lift.lift_up_to = 10;
		lift.speed = 5;
		Scene.Make("toboggan_preprod", 100, -5, 0, ld2);
		light_mark_s balloon = Scene.Make("balloon").With<light_mark_s>();
		Scene.Make("ballon", parent: balloon.gameObject).With<Renderer>();
		balloon.lighthouse = lh;
		balloon.bound_1 = 80;
		balloon.bound_2 = 100;
		balloon.color_when_lit = Color.green;
		balloon.initial_color = Color.red;
		lab.balloons = new[] { balloon.gameObject };
		Scene.Jumpr(35, 35);
		// This prefab sits under an inactive holder, so Find below only reaches the clone made on
		// Space.
		lab.jumpr_prefab = Scene.Jumpr(0, 0, Scene.Prefab("jumpr_prefab")).gameObject;
		Engine.Frame(0.1f);
		Assert.False(ld.activeSelf);
		Assert.False(lab.array_floor[3, 3].activeSelf);
		Assert.Same(lab, lh.GetComponent<lighthouse_s>().labyrinthe);
		Assert.True(lab.array_wall_h[1, 1].GetComponent<wall_s>().blocked_open);

		Scene.Press(KeyCode.Space);
		GameObject copy = GameObject.Find("jumpr(Clone)");
		// A negative screen depth means the clone was placed behind the camera.
		Assert.True(Camera.main.WorldToScreenPoint(copy.transform.position).z < 0);
		Assert.Same(lab, copy.GetComponent<jumpr_s>().labyrinthe);

		// This point is under toboggan_preprod. The level must switch to the LDpreprod section,
		// drop the player onto the lift and remove the jumpr copy.
		player.Go(115, -6, 15);
		Engine.Frame(0.1f);
		Assert.True(ld.activeSelf);
		Assert.False(ld2.activeSelf);
		Assert.True(lab.array_floor[3, 3].activeSelf);
		Assert.True(lab.array_floor[1, 1].collider.isTrigger);
		Assert.True(copy == null);
		Assert.Equal(new Vector3(15, -10, 15), player.transform.position);
		Engine.Frame(0.1f);
		// While the lift is down, floor [1, 1] is a trigger and takes the lift's height.
		Assert.Equal(lift.transform.position.y, lab.array_floor[1, 1].transform.position.y);
		Scene.Press(KeyCode.G);
		// G puts the player 5 above floor [1, 1].
		Assert.Equal(lab.array_floor[1, 1].transform.position + Vector3.up * 5, player.transform.position);

		player.Go(15, -9, 15);
		// After 1 s the player is already carried up. After 2.5 s the lift is up, and the floor is
		// back at y 0 and solid.
		Scene.Run(1);
		Assert.True(player.transform.position.y > -8);
		Scene.Run(1.5f);
		Assert.True(lift.is_up);
		Assert.Equal(0, lab.array_floor[1, 1].transform.position.y);
		Assert.False(lab.array_floor[1, 1].collider.isTrigger);
		Assert.False(ld.activeSelf);
		// Yaw 90 lies within bounds 80 to 100 and lights the balloon. Yaw 0 falls outside and
		// brings back initial_color.
		lh.Turn(90);
		Scene.Run(0.2f);
		Assert.Equal(Color.green, balloon.transform.GetChild(0).renderer.material.color);
		lh.Turn(0);
		Scene.Run(0.2f);
		Assert.Equal(Color.red, balloon.transform.GetChild(0).renderer.material.color);
		lab.tp_player();
		// These are the four rooms next to [1, 1]. tp_player must land the player on one of them.
		int[][] rooms = { new[] { 0, 1 }, new[] { 1, 0 }, new[] { 2, 1 }, new[] { 1, 2 } };
		Assert.Contains(rooms, r => lab.array_floor[r[0], r[1]].transform.position.x == player.transform.position.x && lab.array_floor[r[0], r[1]].transform.position.z == player.transform.position.z);
	}

	[Fact]
	public void J10_trailer()
	{
		GameObject player = Scene.Player(5, 1, 5);
		lvl_trailer_reveal_sequence lab = Scene.Lab<lvl_trailer_reveal_sequence>(4, 4);
		lab.lonely_light = Scene.Make("lonely_light", 1, 7, 1).With<Light>();
		GameObject[] lights = { Scene.Make("pl1"), Scene.Make("pl2") };
		// B must destroy every object tagged point_lights.
		foreach (GameObject l in lights) l.tag = "point_lights";
		player.With<trigger_anim>();
		player.animation.Clip("av_trailer_intro_walk", 3);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.B);
		Assert.True(lights[0] == null && lights[1] == null);
		Assert.Equal(new Vector3(35, 7, 25), lab.lonely_light.transform.position);
		Scene.Press(KeyCode.N);
		// N hides floor [3, 2] and stops the player's clip. Space then starts the intro walk.
		Assert.False(lab.array_floor[3, 2].activeSelf);
		Assert.False(player.animation.isPlaying);
		Scene.Press(KeyCode.Space);
		Assert.True(player.animation["av_trailer_intro_walk"].time > 0);
	}
}

public class ChallengeTests : SceneTest
{
	[Fact]
	public void J05_level_1_labyrinth()
	{
		// The player starts at z −20, outside the grid.
		GameObject player = Scene.Player(5, 1, -20);
		map_screen m = Scene.MapScreen();
		script_5x5 lab = Scene.Lab<script_5x5>(5, 5);
		lab.maps = new[] { new Material() };
		lab.win_audio = Scene.Make("win_audio").Sound(3);
		jumpr_s jumpr = Scene.Jumpr(230, 0);
		// With autoswitch_spots on, the jumpr stays hidden until the challenge room reaches part
		// 2.
		jumpr.autoswitch_spots = true;
		jumpr.spots_array = new[] { Scene.Make("spot", 230, 0, 10) };
		// The level finds the doors by name. Standing by door1, door2 and door4 in turn moves
		// chlg_part to 2, 3 and 4.
		Scene.Make("door1", 200, -10, 10);
		Scene.Make("door2", 210, -10, 0);
		Scene.Make("door4", 220, -10, 0);
		GameObject liftmark = Scene.Make("lift mark");
		doublevswitch_lift lift = liftmark.With<doublevswitch_lift>();
		lift.door = liftmark;
		lift.switch_a = Scene.Make("switch_a");
		lift.switch_b = Scene.Make("switch_b");
		// Both switch scripts are disabled, and switch_a's state is set by hand below.
		lift.switch_a.With<vswitch_s>().enabled = lift.switch_b.With<vswitch_s>().enabled = false;
		lift.upto_1 = 16;
		lift.door_speed = 10;
		GameObject tbg1 = Scene.Make("toboggan_1", 135, -5, 5), tbg2 = Scene.Make("toboggan_2", 200, -10, 0);
		GameObject c_t = Scene.Make("cylindre_sol_t"), c_l = Scene.Make("cylindre_sol_lift"), win = Scene.Make("cylindre_sol_win", 35, 0, 5);
		GameObject fakewin = Scene.Make("cylindre_sol_fakewin", 135, 0, 5, Scene.Make("fakewin"));
		fakewin.transform.parent.gameObject.With<Animation>().Clip("fall", 2);
		ParticleSystem part = Scene.Make("pwin").With<ParticleSystem>();
		part.tag = "pwin_lvl1";
		GameObject transition = Scene.Make("transition");
		Scene.Make("cr_windowdoor");
		Engine.Frame(0.1f);
		Assert.False(jumpr.gameObject.activeSelf);
		Assert.Same(lab.maps[0], player.Map().material);
		Assert.Equal(180, lab.array_wall_v[0, 0].Z());
		Assert.True(lab.array_wall_v[2, 0].GetComponent<wall_s>().blocked_open);
		Assert.False(lab.array_floor[1, 0].renderer.enabled || lab.array_floor[1, 0].collider.enabled);
		Assert.True(lab.array_floor[1, 1].renderer.enabled);
		Assert.False(transition.activeSelf);

		player.Go(5, 1, 5);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.red, m.Footprint());
		Assert.Equal(new Vector3(5, 1, 5), player.transform.position);
		// A wrong answer waits 1.5 s, then moves the player to offset (7.5, 7.5) within some room
		// at y 2, facing 45. Rooms (3, 0) and (2, 1) are excluded.
		Scene.Run(1.5f);
		Vector3 p = player.transform.position;
		Assert.Equal(new Vector3(7.5f, 2, 7.5f), new Vector3(p.x % 10, p.y, p.z % 10));
		Assert.False((int)(p.x / 10) == 3 && (int)(p.z / 10) == 0 || (int)(p.x / 10) == 2 && (int)(p.z / 10) == 1);
		Assert.Equal(45, player.transform.eulerAngles.y);

		// The right answer plays the win effects, shows the transition and sends the player to
		// (135, 1, 5) in part "lab_nosolve".
		player.Go(35, 1, 5);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.green, m.Footprint());
		Assert.True(part.isPlaying && fakewin.transform.parent.animation.isPlaying && lab.win_audio.isPlaying && transition.activeSelf);
		Assert.Equal(new Vector3(135, 1, 5), player.transform.position);
		Assert.Equal("lab_nosolve", lab.lvl_part);

		// Falling below fakewin lands the player 3 below toboggan_2, at (200, −13, 0).
		player.Go(135, -8, 5);
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(200, -13, 0), player.transform.position);
		Assert.Equal("challenge_room", lab.lvl_part);
		Assert.True(c_t.activeSelf && !c_l.activeSelf);
		player.Go(200, -13, 13);
		Engine.Frame(0.1f);
		Assert.Equal(2, lab.chlg_part);
		Assert.True(jumpr.gameObject.activeSelf);
		player.Go(212, -13, 13);
		Engine.Frame(0.1f);
		Assert.Equal(3, lab.chlg_part);
		player.Go(222, -13, 13);
		Engine.Frame(0.1f);
		Assert.Equal(4, lab.chlg_part);
		Assert.True(lab.array_wall_h[1, 1].GetComponent<wall_s>().blocked_open && lab.array_wall_v[1, 2].GetComponent<wall_s>().blocked_open);

		// The player rides parented to the lift mark. upto_1 16 at speed 10 takes 1.6 s, so the
		// change to "lab" shows only after the second second.
		player.transform.parent = liftmark.transform;
		lift.switch_a.GetComponent<vswitch_s>().current_state = "on";
		Scene.Run(1);
		Assert.Equal("challenge_room", lab.lvl_part);
		Scene.Run(1);
		Assert.Equal("lab", lab.lvl_part);
		Assert.Null(player.transform.parent);
		Assert.False(lift.enabled);
		Assert.False(lab.array_wall_h[3, 0].GetComponent<wall_s>().blocked_closed);
		Assert.True(c_l.activeSelf);
	}

	[Fact]
	public void J06_challenge_room()
	{
		GameObject player = Scene.Player(0, -10, 0);
		jumpr_s jumpr = Scene.Jumpr(20, 20);
		lvl1_script lvl = Scene.Make("lvl1").With<lvl1_script>();
		GameObject[] spots = { Scene.Make("spot_1"), Scene.Make("spot_2"), Scene.Make("spot_3") };
		lvl.spot_1 = spots[0];
		lvl.spot_2 = spots[1];
		lvl.spot_3 = spots[2];
		Scene.Make("door1", 0, 0, 10);
		Scene.Make("door2", 10, 0, 0);
		Scene.Make("door4", 20, 0, 0);
		Engine.Frame(0.1f);
		Assert.False(jumpr.gameObject.activeSelf);
		// The jumpr starts in to_spots mode.
		Assert.Equal(jumpr_s.moves.to_spots, jumpr.Moves);
		// x 0, 12 and 22 are by door1, door2 and door4. Each must show the jumpr at the matching
		// spot.
		float[] xs = { 0, 12, 22 };
		for (int n = 0; n < 3; n++)
		{
			player.Go(xs[n], -10, 12);
			Engine.Frame(0.1f);
			Assert.True(jumpr.gameObject.activeSelf);
			Assert.Same(spots[n], jumpr.spot);
		}
	}
}

public class FloorsOnlyTests : SceneTest
{
	/// <summary>
	/// This builds a 4-wide trigger floor nested as quarter/floors/floor_quarter. ids must hold at
	/// least four values: the ids for 0, 90, 180 and 270.
	/// </summary>
	static lvl2floor_s Floor(string quarter, float x, float z, params int[] ids)
	{
		lvl2floor_s f = Scene.Box("floor_" + quarter, x, 0, z, 4, true, Scene.Make("floors", x, 0, z, Scene.Make(quarter, x, 0, z))).With<lvl2floor_s>();
		f.id_0 = ids[0];
		f.id_90 = ids[1];
		f.id_180 = ids[2];
		f.id_270 = ids[3];
		return f;
	}

	[Fact]
	public void J08_floors_only_labyrinth()
	{
		GameObject player = Scene.Player(15, 1, 35);
		s_mapstate state = player.MapState();
		map_screen m = Scene.MapScreen();
		lab_floors_only lab = Scene.Lab<lab_floors_only>(4, 4);
		jumpr_s jumpr = Scene.Jumpr(35, 35);
		GameObject to_animate = Scene.Make("jpr_model");
		to_animate.With<Animation>().Clip("Take 001", 1);
		jumpr.gameObject.With<jumpr_sound_s>().to_animate = to_animate;
		GameObject quarter = Floor("quarter", 15, 35, 3, 2, 2, 3).transform.parent.parent.gameObject;
		quarter.With<BoxCollider>().size = new Vector3(10, 10, 10);
		quarter.collider.isTrigger = true;
		quarter.With<quarter_s>();
		Scene.Make("piece", 15, 1, 35, quarter).With<Renderer>();
		prop_s prop = Scene.Make("prop", parent: Scene.Make("props_container", parent: Scene.Make("quarter_root"))).With<prop_s>();
		// The prop sits under the same root as the quarter. Its local position and yaw follow the
		// quarter's turn through pos_90/rot_90 and pos_180/rot_180.
		quarter.transform.parent = prop.transform.parent.parent;
		prop.pos_90 = new Vector3(1, 0, 0);
		prop.pos_180 = new Vector3(2, 0, 0);
		prop.rot_90 = new Vector3(0, 90, 0);
		prop.rot_180 = new Vector3(0, 180, 0);
		Floor("quarter2", 35, 35, 6, 6, 6, 6);
		lab.winquarter = quarter;
		lab.winparticles = Scene.Make("confetti");
		lab.winparticles.With<s_confettis_mp>().particles = new[] { Scene.Make("p").With<ParticleSystem>() };
		lab.possiblewinfloors = new[] { Scene.Make("w0"), Scene.Make("w1"), Scene.Make("w2"), Scene.Make("w3") };
		lab.wintunnels = new[] { Scene.Make("t0"), Scene.Make("t1"), Scene.Make("t2"), Scene.Make("t3") };
		lab.lookupthings = new[] { Scene.Make("l0"), Scene.Make("l1") };
		foreach (GameObject o in lab.wintunnels.Concat(lab.lookupthings)) o.SetActive(false);
		lab.lhouses = new[] { Scene.Make("lighthouse") };
		lab.lhouses[0].With<lighthouse_s>().enabled = false;
		GameObject t23 = Scene.Make("T2-3");
		// −0.01 reads back as 359.99, and the quarter must keep that while it is watched.
		quarter.Turn(-0.01f);
		Scene.Run(0.2f);
		Assert.False(t23.activeSelf);
		// In the quarter near yaw 0 the id is id_0, which is 3. The jumpr at (35, 35) stands on
		// quarter2, whose ids are all 6.
		Assert.Equal(3, state.id);
		Assert.Equal(3, jumpr.p_id);
		Assert.Equal(6, jumpr.jumpr_id);

		player.Go(15, 1, 20);
		Scene.Run(0.3f);
		Assert.Equal(359.99f, quarter.transform.eulerAngles.y, 3);
		player.Turn(180);
		Engine.Frame(0.1f);
		int rot = Mathf.RoundToInt(quarter.transform.eulerAngles.y);
		Assert.Contains(rot, new[] { 90, 180 });
		// pos_90 is (1, 0, 0) and pos_180 is (2, 0, 0), so x equals rot / 90.
		Assert.Equal(new Vector3(rot / 90, 0, 0), prop.transform.localPosition);
		Assert.Equal(rot, prop.transform.eulerAngles.y);

		player.Go(35, 1, 35);
		Engine.Frame(0.1f);
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.red, m.Footprint());
		// For room (3, 3): x = 0.5 − 3.5/4 = −0.375 and y = 3.5/4 − 0.5 = 0.375.
		Assert.Equal(new Vector3(-0.375f, 0.375f, 0), m.transform.GetChild(0).localPosition);
		Scene.Run(1.2f);
		// After a wrong answer the player is moved onto some floor's centre.
		Assert.Contains(lab.array_floor.Cast<GameObject>(), f => f.transform.position.x == player.transform.position.x && f.transform.position.z == player.transform.position.z);
		Assert.False(to_animate.activeSelf);
		to_animate.SetActive(true);
		// J hides the jumpr model and flags a respawn.
		Scene.Press(KeyCode.J);
		Assert.False(to_animate.activeSelf);
		Assert.True(jumpr.needs_to_respawn);

		player.Go(15, 1, 35);
		Scene.Run(0.2f);
		// After the quarter's turn, id_90 and id_180 are both 2.
		Assert.Equal(2, state.id);
		Scene.Press(KeyCode.M);
		Assert.Equal(Color.green, m.Footprint());
		Assert.Equal(new Vector3(0.125f, 0.375f, 0), m.transform.GetChild(0).localPosition);
		Assert.True(lab.winparticles.GetComponent<s_confettis_mp>().particles[0].isPlaying);
		Assert.False(jumpr.gameObject.activeSelf);
		Assert.True(lab.lookupthings[0].activeSelf && lab.lookupthings[1].activeSelf && t23.activeSelf);
		Assert.Equal(28, lab.lhouses[0].transform.eulerAngles.y);
		Engine.Frame(0.1f);
		Assert.True(lab.possiblewinfloors.All(f => f.activeSelf));
		// Pitch 320 is −40, which tilts the camera upward. Looking up must hide the winning floor
		// and show its tunnel.
		Camera.main.transform.eulerAngles = new Vector3(320, 0, 0);
		Engine.Frame(0.1f);
		int won = rot / 90;
		Assert.False(lab.possiblewinfloors[won].activeSelf);
		// won is 1 or 2. The tunnel index is 3 for 1 and 2 for 2.
		Assert.True(lab.wintunnels[won == 1 ? 3 : 2].activeSelf);
		Assert.True(prop.rigidbody.velocity.magnitude > 0);
	}
}
