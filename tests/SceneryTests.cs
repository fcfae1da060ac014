/*
 * Exercises level pieces that move, follow or react to the player, each built in code through
 * Scene and advanced by Engine.Frame or Scene.Run, whose default 0.1 s frames let a run's length
 * be read as a frame count. SceneTest clears the scene and fixes the random seed before each test,
 * so frame counts and positions are repeatable. The tests check positions, rotations, scales and
 * active flags after set amounts of time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
	[Fact]
	public void J15_lifts_and_platforms()
	{
		GameObject player = Scene.Player(0, 1, 0);
		// The lift's scale of 0.5 in y times its collider size of 6 gives a trigger 3 high around
		// y 0, so the player standing at y 1 starts inside it.
		lift_s lift = Scene.Box("lift", 0, 0, 0, 1, true).With<lift_s>();
		lift.transform.localScale = new Vector3(4, 0.5f, 4);
		lift.GetComponent<BoxCollider>().size = new Vector3(1, 6, 1);
		lift.lift_up_to = 5;
		lift.speed = 2;
		GameObject platform = Scene.Box("platform", 20, 0, 0, 3, true);
		platform.With<c_parent_s>();
		// 30 frames of 0.1 s, after which the lift is expected at its lift_up_to height of 5.
		Scene.Run(3);
		Assert.True(lift.is_up);
		Assert.Equal(5, lift.transform.position.y);
		// The player rises by the same 5, from 1 to 6, and the camera sits 1.5 above it: 6 + 1.5 =
		// 7.5.
		Assert.Equal(6, player.transform.position.y, 0.01f);
		Assert.Equal(7.5f, Scene.Cam.transform.position.y, 0.01f);
		// x 10 is outside the lift's 4-wide trigger, so the player is expected to be unparented
		// and the lift back down at 0.
		player.Go(10, 6, 0);
		Scene.Run(3);
		Assert.Null(player.transform.parent);
		Assert.Equal(0, lift.transform.position.y);

		// While the player is inside the platform's 3-wide trigger, moving the platform 1 in z
		// carries the player along; once the player is at z 10, outside it, moving the platform
		// back leaves the player where it is.
		player.Go(20, 1, 0);
		Scene.Run(0.2f);
		platform.Go(20, 0, 1);
		Assert.Equal(new Vector3(20, 1, 1), player.transform.position);
		player.Go(20, 1, 10);
		Scene.Run(0.2f);
		platform.Go(20, 0, 0);
		Assert.Equal(new Vector3(20, 1, 10), player.transform.position);
	}

	// A lighthouse whose eye (child 0's "oeil001") beams along its right axis.
	static lighthouse_s Lighthouse(string name, float x, float z, float yaw)
	{
		GameObject o = Scene.Make(name, x, 2.5f, z);
		Scene.Make("oeil001", x, 2.5f, z, Scene.Make("model", x, 2.5f, z, o)).With<Renderer>();
		o.Turn(yaw);
		lighthouse_s l = o.With<lighthouse_s>();
		l.BlindIfAngleIsLessThan = 30;
		l.time_before_blind = 1;
		return l;
	}

	[Fact]
	public void J16_lighthouses()
	{
		GameObject player = Scene.Player(5, 2, 45);
		lvl_preprod_script lab = Scene.Lab<lvl_preprod_script>(4, 4);
		Scene.Make("lift", 200, 2.5f, 200, Scene.Make("LDpreprod")).With<lift_s>();
		Scene.Make("toboggan_preprod", 0, 1.5f, 0, Scene.Make("LDpreprod2"));
		ParticleSystem blind = Scene.Make("particle_blind_avatar", parent: Scene.Cam).With<ParticleSystem>();
		ParticleSystem fp = Scene.Make("particle_blind_avatar", parent: Scene.Make("fpcamera")).With<ParticleSystem>();
		// With a yaw of 90, the beam lighthouse at z 60 faces the player's column at x 5.
		lighthouse_s beam = Lighthouse("lighthouse", 5, 60, 90);
		lighthouse_s turning = Lighthouse("lighthouse_2", 100, -100, 0);
		// At 90 degrees per second, one 0.1 s frame turns it 9 degrees, as asserted below.
		turning.RotationSpeed = 90;
		lighthouse_move_s mover = Scene.Make("mover", 35, 0, 15).With<lighthouse_move_s>();
		mover.speed = 10;
		player.Turn(180);
		Engine.Frame(0.1f);
		Assert.Equal(9, turning.transform.eulerAngles.y, 0.01f);
		// The mover must come within 0.5 of each corner of the 15–35 square in turn, taking fewer
		// than 25 frames per corner.
		foreach (float[] p in new[] { new float[] { 15, 15 }, new float[] { 15, 35 }, new float[] { 35, 35 }, new float[] { 35, 15 } })
		{
			int frames = 0;
			while (Vector3.Distance(new Vector3(p[0], 0, p[1]), mover.transform.position) > 0.5f && frames++ < 25) Engine.Frame(0.1f);
			Assert.True(frames < 25);
		}
		// Turned to 180, the player faces away from the lighthouse at larger z, so no blinding has
		// started.
		Assert.False(blind.isPlaying);
		Assert.Same(lab, beam.labyrinthe);

		// Below the toboggan the level is in its conveyor room, where its tp_player puts the player.
		player.Go(5, 1, 45);
		player.Turn(0);
		// Facing the beam, nothing plays at 0.8 s but both effects play by 1.3 s, bracketing
		// time_before_blind of 1.
		Scene.Run(0.8f);
		Assert.False(blind.isPlaying);
		Scene.Run(0.5f);
		Assert.True(blind.isPlaying && fp.isPlaying);
		Vector3 at = player.transform.position;
		Assert.True(at.x >= 9 && at.x <= 26 && at.y == -8.05f && at.z >= -30 && at.z <= -27);

		// With tp_to_spot set, the same approach is instead expected to end with the player
		// exactly on the spot.
		beam.tp_to_spot = true;
		beam.spot = Scene.Make("spot", 100, 1, 100);
		player.Go(5, 1, 45);
		player.Turn(0);
		Scene.Run(7);
		Assert.Equal(new Vector3(100, 1, 100), player.transform.position);

		light_mark_s mark = Scene.Make("mark").With<light_mark_s>();
		Scene.Make("ballon", parent: mark.gameObject).With<Renderer>();
		mark.lighthouse = turning.gameObject;
		// Bounds 300 and 60 give a range that wraps through 0, so yaws 10 and 310 light the mark
		// while 200 leaves it at initial_color.
		mark.bound_1 = 300;
		mark.bound_2 = 60;
		mark.color_when_lit = Color.green;
		mark.initial_color = Color.red;
		foreach (float yaw in new float[] { 10, 200, 310 })
		{
			turning.transform.eulerAngles = new Vector3(0, yaw, 0);
			// Called directly rather than through frames, so the lighthouse's own RotationSpeed
			// cannot move it off the yaw just set.
			mark.check_lighthouse_rotation();
			Assert.Equal(yaw == 200 ? Color.red : Color.green, mark.transform.GetChild(0).renderer.material.color);
		}
	}

	// A trigger around (x, z) with a seen-or-not child.
	static GameObject Zone(string name, float x, float z)
	{
		GameObject o = Scene.Box(name, x, 1, z, 4, true);
		Scene.Make("part", x, 1, z, o).With<Renderer>();
		return o;
	}

	[Fact]
	public void J17_scenery_that_moves_unseen()
	{
		GameObject player = Scene.Player(0, 1, 0);
		grand_mur_s mur = Zone("grand_mur", 0, 10).With<grand_mur_s>();
		// The jpr_zone trigger sits inside grand_mur_2, and the jumpr box placed at the same point
		// is expected to make grand_mur_2 end with a z rotation of 180.
		Scene.Box("jpr_zone", 0, 1, -30, 4, true, Zone("grand_mur_2", 0, -30)).With<s_trig_jpr_grandmur>();
		lvl1_props_s props = Zone("props", 0, 20).With<lvl1_props_s>();
		props.pos_1 = new Vector3(0, 0, -20);
		props.pos_2 = new Vector3(0, 0, 40);
		props.rot_2 = new Vector3(0, 90, 0);
		props.pos_3 = props.pos_4 = new Vector3(0, 0, -30);
		Octagon_lab oct = Scene.Make("lab").With<Octagon_lab>();
		oct.rotate_treshold = 5;
		Zone("shape", 0, 60).transform.parent = Scene.Make("octogone_small", 0, 0, 60).transform;
		wall_h wh = Scene.Make("wall_h", 0, 0, 35).With<wall_h>();
		wall_v wv = Scene.Make("wall_v", 35, 0, 0).With<wall_v>();
		wh.min = wv.min = 10;
		wh.max = wv.max = 40;
		wh.p_dist_min_to_move = wv.p_dist_min_to_move = 20;
		L_room_s room = Scene.Make("L_room").With<L_room_s>();
		room.py_lim = 5;
		lvl_tourne_s tourne = Scene.Make("tourne").With<lvl_tourne_s>();
		tourne.speed_y = 90;
		GameObject jumpr = Scene.Box("jumpr", 0, 1, -30, 1);
		jumpr.tag = "jumpr";
		Engine.Frame(0.5f);
		// The second frame has zero length, so tourne's 45 degrees come from the single 0.5 s
		// frame at speed_y 90.
		Engine.Frame(0);
		Assert.Equal(180, GameObject.Find("grand_mur_2").Z());
		Object.Destroy(jumpr);
		Assert.Equal(45, tourne.transform.eulerAngles.y, 0.01f);
		Assert.Equal(new Vector3(0, -0.13f, -20.5f), room.transform.position);
		Assert.Equal(35, wh.transform.position.z);

		// For each piece, the player first looks at it from on top and 8 behind, and it must stay
		// put and unrotated; only after the player turns to 180 is it expected to change.
		foreach (Component c in new Component[] { mur, props })
		{
			float z = c.transform.position.z;
			player.Turn(0);
			player.Go(0, 1, z);
			Scene.Run(0.2f);
			player.Go(0, 1, z - 8);
			Scene.Run(0.2f);
			Assert.Equal(new Vector3(0, 1, z), c.transform.position);
			Assert.Equal(0, c.transform.eulerAngles.z);
			player.Turn(180);
			Scene.Run(0.2f);
		}
		Assert.Equal(180, mur.transform.eulerAngles.z);
		Assert.Equal(props.pos_2, props.transform.localPosition);
		Assert.Equal(90, props.transform.eulerAngles.y);
		Transform octogone = GameObject.Find("octogone_small").transform;
		// Up to six passes into and out of the zone at z 60, stopping as soon as the octagon's yaw
		// leaves 0.
		for (int n = 0; n < 6 && octogone.eulerAngles.y == 0; n++)
		{
			player.Go(0, 1, 60);
			Scene.Run(0.2f);
			player.Go(0, 1, 52);
			Scene.Run(0.2f);
		}
		Assert.Equal(180, octogone.eulerAngles.y);
		Assert.InRange(wh.transform.position.z, 10, 40);
		Assert.NotEqual(35, wh.transform.position.z);
		// At height 10 the player is above room.py_lim of 5, and facing 270 it looks away from
		// wall_v at x 35.
		player.Go(0, 10, 0);
		player.Turn(270);
		Engine.Frame(0.1f);
		Assert.InRange(wv.transform.position.x, 10, 40);
		Assert.NotEqual(35, wv.transform.position.x);
		Assert.Equal(new Vector3(-5.61f, 9.6f, -25.99f), room.transform.position);
		Assert.Equal(new Vector3(1, 1, 1), room.transform.localScale);

		player.Go(0, 1, 60);
		foreach (float heading in new float[] { 340, 0 })
		{
			// Both headings face away from wall_h, which is reset to 35 before each, so each
			// single frame must move it.
			wh.gameObject.Go(0, 0, 35);
			player.Turn(heading);
			Engine.Frame(0.1f);
			Assert.InRange(wh.transform.position.z, 10, 40);
			Assert.NotEqual(35, wh.transform.position.z);
		}
		// With max 100 and no minimum distance, wall_v is still expected to stay below x 47, short
		// of the player at x 50.
		wv.max = 100;
		wv.p_dist_min_to_move = 0;
		player.Go(50, 1, 0);
		player.Turn(90);
		Scene.Run(2);
		Assert.InRange(wv.transform.position.x, 10, 47);
	}

	[Fact]
	public void J18_walls_that_follow_walls()
	{
		GameObject one = Scene.Make("one"), another = Scene.Make("another", 10, 0, 0), porte = Scene.Make("porte"), side = Scene.Make("side");
		side.transform.localScale = new Vector3(10, 6, 1);
		wall_adjust_scale wall = Scene.Make("wall").With<wall_adjust_scale>();
		wall.transform.localScale = new Vector3(5, 2, 1);
		wall.one_ref_wall = one;
		wall.another_ref_wall = another;
		floor_ceil_adjust floor = Scene.Make("floor").With<floor_ceil_adjust>(), ceil = Scene.Make("ceil", 0, 6, 0).With<floor_ceil_adjust>();
		floor.transform.localScale = ceil.transform.localScale = new Vector3(1, 1, 20);
		floor.ref_wall = ceil.ref_wall = side;
		ceil.ceiling = true;
		wall_t_s tunnel = Scene.Make("tunnel").With<wall_t_s>();
		Engine.Frame(0.1f);
		// Moving another from x 10 to 20 doubles the distance between the reference walls, so the
		// expected scale doubles from 5×2 to 10×4 and x becomes the midpoint 10.
		another.Go(20, 0, 0);
		// Widening side from 10 to 15 multiplies the floor's z scale of 20 by 1.5 to 30, and the
		// ceiling is expected at side's new height of 8 and its z of 7.
		side.transform.localScale = new Vector3(15, 8, 1);
		side.Go(0, 0, 7);
		// porte is never assigned to the tunnel, yet opening it is expected to deactivate porte
		// and closing it to reactivate it.
		tunnel.open = true;
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(10, 4, 1), wall.transform.localScale);
		Assert.Equal(10, wall.transform.position.x);
		Assert.Equal(new Vector3(1, 1, 30), floor.transform.localScale);
		Assert.Equal(new Vector3(0, 0, 7), floor.transform.position);
		Assert.Equal(new Vector3(0, 8, 7), ceil.transform.position);
		Assert.False(porte.activeSelf);
		tunnel.open = false;
		Engine.Frame(0.1f);
		Assert.True(porte.activeSelf);
	}
}
