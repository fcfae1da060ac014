using System.Linq;
using UnityEngine;
using Xunit;

public class JumprTests : SceneTest
{
	GameObject player;
	tuto2_script lab;

	// A jumpr with its sound script in an open labyrinth; the player in room (0,0) facing yaw.
	jumpr_s Jumpr(float x, float z, jumpr_s.moves moves, float yaw, float px = 5, float pz = 5)
	{
		player = Scene.Player(px, 1, pz);
		player.Turn(yaw);
		player.MapState();
		Scene.MapScreen();
		lab = Scene.Lab<tuto2_script>(4, 4);
		lab.maps = new[] { new Material() };
		jumpr_s j = Scene.Jumpr(x, z);
		j.Moves = moves;
		j.labyrinthe = lab;
		jumpr_sound_s sound = j.gameObject.With<jumpr_sound_s>();
		sound.to_animate = Scene.Make("jpr_model");
		sound.to_animate.With<Animation>().Clip("Take 001", 1);
		sound.seen_jumpr = new AudioClip { length = 1 };
		sound.min_distance_btw_sounds = 1;
		sound.nb_of_anims = 1;
		return j;
	}

	float Distance(jumpr_s j) { return Vector3.Distance(j.transform.position, player.transform.position); }

	[Fact]
	public void J11_the_jumpr_moves_only_unseen()
	{
		jumpr_s j = Jumpr(5, 25, jumpr_s.moves.to_spots, 180);
		j.autoswitch_spots = true;
		j.spots_array = new[] { Scene.Make("spot_a", 5, 0, 30), Scene.Make("spot_b", 15, 0, 30) };
		Scene.Run(1);
		Assert.InRange(j.transform.position.z, 26, 28);
		Assert.False(j.is_activated || j.rigidbody.isKinematic);
		Scene.Run(2);
		Assert.Equal(1, j.current_spot_id);
		Assert.True(j.transform.position.x > 5);

		player.Turn(0);
		Engine.Frame(0.1f);
		Vector3 seen = j.transform.position;
		Scene.Run(0.5f);
		Assert.Equal(seen, j.transform.position);
		Assert.True(j.is_activated && j.rigidbody.isKinematic && j.jumpr_is_visible);
		Assert.NotNull(GameObject.Find("One shot audio"));
		Assert.True(j.GetComponent<jumpr_sound_s>().to_animate.animation.isPlaying);

		Scene.Box("pillar", 8, 1.5f, 18, 10);
		Scene.Run(0.5f);
		Assert.True(j.transform.position.x > seen.x);
	}

	[Theory]
	[InlineData(jumpr_s.moves.straight_to_player, 25, 5)]
	[InlineData(jumpr_s.moves.on_player_axes, 25, 8)]
	[InlineData(jumpr_s.moves.on_player_path, 35, 5)]
	public void J11_each_move_goes_toward_the_player(jumpr_s.moves moves, float x, float z)
	{
		jumpr_s j = Jumpr(x, z, moves, 180);
		j.nonsquare_floors = false;
		j.p_id = 1;
		Engine.Frame(0.1f);
		lab.array_wall_v[2, 0].transform.eulerAngles = new Vector3(0, 90, 0);
		float start = Distance(j);
		Scene.Run(2);
		Assert.True(Distance(j) < start - 1);
		if (moves == jumpr_s.moves.on_player_path) Assert.Equal(180, lab.array_wall_v[2, 0].Z());
		if (moves != jumpr_s.moves.on_player_axes) return;
		Vector3 p = j.transform.position;
		Scene.Box("block", p.x, 1, p.z - 1, 0.5f);
		Scene.Run(0.5f);
		Assert.True(j.transform.position.x < p.x);
		Assert.Equal(p.z, j.transform.position.z);
	}

	[Fact]
	public void J11_respawn_in_front_and_held_while_inactive()
	{
		jumpr_s j = Jumpr(1, -10, jumpr_s.moves.to_spots, 0, 1, 1);
		j.spot = Scene.Make("home", 1, 0, -10);
		j.lvl2_respawn = true;
		j.is_activated = true;
		Input.SetAxis("Vertical", 1);
		Scene.Run(2.9f);
		Assert.Equal(-10, j.transform.position.z, 0.5f);
		Scene.Run(0.5f);
		Vector3 p = j.transform.position;
		Assert.True(Camera.main.WorldToScreenPoint(p).z > 0 && Vector3.Distance(new Vector3(p.x, 1, p.z), player.transform.position) > 12);
		Assert.Contains(p.x, new float[] { 5, 15 });
		Assert.False(j.needs_to_respawn || j.GetComponent<jumpr_sound_s>().to_animate.activeSelf);

		Input.SetAxis("Vertical", 0);
		j.lvl2_respawn = j.is_activated = false;
		GameObject hold = Scene.Box("hold", p.x, 1, p.z, 4, true);
		hold.layer = 2;
		hold.With<stop_jumpr_if_inactive>().spot = Scene.Make("spot", p.x + 1, 0, p.z + 1);
		Scene.Run(0.5f);
		// Seen through its stop zone (Ignore Raycast), the held jumpr stands still on the spot.
		Assert.Equal(new Vector3(p.x + 1, 1, p.z + 1), j.transform.position);
	}
}

public class DeathTests : SceneTest
{
	static string Playing(GameObject o) { return new[] { "avatar_jpr_death", "avatar_reset", "avatar_lower_map", "avatar_raise_map", "av_fadein" }.FirstOrDefault(n => o.animation[n].time > 0); }

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void J12_death_and_respawn(int level)
	{
		GameObject player = Scene.Player(1, 1, 1);
		player.MapState();
		foreach (string clip in new[] { "avatar_jpr_death", "avatar_reset", "avatar_lower_map", "avatar_raise_map", "av_fadein" }) player.animation.Clip(clip, 0.5f);
		jumpr_s jumpr = Scene.Jumpr(5, 25);
		jumpr.spot = Scene.Make("spot", 5, 0, 25);
		jumpr.speed = 0;
		Scene.Box("death_zone", 5, 1, 25, 3, true, jumpr.gameObject).With<trig_jpr_death>().seen_jumpr = new AudioClip { length = 1 };
		GameObject tbg2 = Scene.Make("tbg2", 80, 0, 80), spawn = Scene.Make("death_spawn", 5, 0, -30);
		s_respawn respawn;
		Labyrinthe lab;
		if (level == 1)
		{
			s_rspwn_lvl1 r = spawn.With<s_rspwn_lvl1>();
			r.player = player;
			r.jpr = jumpr.gameObject;
			r.tbg2 = tbg2;
			lab = Scene.Make("_game").With<script_5x5>();
			lab.enabled = false;
			r.game = lab.gameObject;
			respawn = r;
		}
		else
		{
			s_rspwn_lvl2 r = spawn.With<s_rspwn_lvl2>();
			lab_floors_only floors = Scene.Lab<lab_floors_only>(4, 4);
			GameObject quarters = Scene.Make("quarters");
			Scene.Make("props_container", parent: quarters);
			floors.winquarter = Scene.Make("quarter", parent: quarters);
			Scene.Make("T2-3");
			Scene.MapScreen();
			jumpr.gameObject.With<jumpr_sound_s>().to_animate = Scene.Animated("jpr_model", "Take 001");
			lab = floors;
			r.player = player;
			r.game = lab.gameObject;
			respawn = r;
		}
		Scene.Run(0.2f);
		jumpr.is_activated = false;
		player.Go(5, 1, 24);
		Scene.Run(0.2f);
		Assert.False(player.GetComponent<s_mapstate>().dead);
		player.Go(1, 1, 1);
		Scene.Run(0.2f);
		jumpr.is_activated = true;
		player.Go(5, 1, 24);
		Engine.Frame(0.1f);
		Assert.True(player.GetComponent<s_mapstate>().dead);
		Assert.Equal("avatar_jpr_death", Playing(player));
		Assert.NotNull(GameObject.Find("One shot audio"));
		Scene.Run(0.6f);
		Assert.Equal(new Vector3(5, 3, -30), player.transform.position);
		Assert.Equal("avatar_reset", Playing(player));
		Assert.True(respawn.countdown_started);
		Scene.Run(1.1f);
		Assert.Equal(level == 1 ? "avatar_lower_map" : "avatar_raise_map", Playing(player));
		Assert.True(player.GetComponent<s_mapstate>().dead);
		Scene.Run(1);
		Assert.Equal("av_fadein", Playing(player));
		Assert.False(player.GetComponent<s_mapstate>().dead);
		if (level == 1)
		{
			Assert.Equal(tbg2.transform.position, player.transform.position);
			Assert.Equal(new Vector3(5, 1, 25), jumpr.transform.position);
			Assert.False(jumpr.gameObject.activeSelf || jumpr.is_activated);
			Assert.Equal(1, ((script_5x5)lab).chlg_part);
		}
		else
		{
			foreach (GameObject o in new[] { player, jumpr.gameObject })
				Assert.Contains(lab.array_floor.Cast<GameObject>(), f => f.transform.position.x == o.transform.position.x && f.transform.position.z == o.transform.position.z);
			Assert.Equal(45, player.transform.eulerAngles.y);
		}
	}
}
