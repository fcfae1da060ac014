using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
	[Fact]
	public void J15_lifts_and_platforms()
	{
		GameObject player = Scene.Player(0, 1, 0);
		lift_s lift = Scene.Box("lift", 0, 0, 0, 3, true).With<lift_s>();
		lift.lift_up_to = 5;
		lift.speed = 2;
		GameObject platform = Scene.Box("platform", 20, 0, 0, 3, true);
		platform.With<c_parent_s>();
		Scene.Run(3);
		Assert.True(lift.is_up);
		Assert.Equal(5, lift.transform.position.y);
		Assert.Equal(6, player.transform.position.y, 0.01f);
		player.Go(10, 6, 0);
		Scene.Run(3);
		Assert.Null(player.transform.parent);
		Assert.Equal(0, lift.transform.position.y);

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
		GameObject player = Scene.Player(5, 1, 5);
		CountingLab lab = Scene.Lab<CountingLab>(4, 4);
		ParticleSystem blind = Scene.Make("particle_blind_avatar", parent: Scene.Cam).With<ParticleSystem>();
		ParticleSystem fp = Scene.Make("particle_blind_avatar", parent: Scene.Make("fpcamera")).With<ParticleSystem>();
		lighthouse_s beam = Lighthouse("lighthouse", 5, 60, 90);
		beam.tp_to_spot = true;
		beam.spot = Scene.Make("spot", 100, 1, 100);
		lighthouse_s turning = Lighthouse("turning", 100, -100, 0);
		turning.RotationSpeed = 90;
		lighthouse_move_s mover = Scene.Make("mover", 35, 0, 15).With<lighthouse_move_s>();
		mover.speed = 10;
		player.Turn(180);
		Engine.Frame(0.1f);
		lab.open_all(lab.array_wall_h);
		Assert.Equal(9, turning.transform.eulerAngles.y, 0.01f);
		foreach (float[] p in new[] { new float[] { 15, 15 }, new float[] { 15, 35 }, new float[] { 35, 35 }, new float[] { 35, 15 } })
		{
			int frames = 0;
			while (Vector3.Distance(new Vector3(p[0], 0, p[1]), mover.transform.position) > 0.5f && frames++ < 25) Engine.Frame(0.1f);
			Assert.True(frames < 25);
		}
		Assert.False(blind.isPlaying);
		Assert.Same(lab, beam.labyrinthe);

		player.Turn(0);
		Scene.Run(0.8f);
		Assert.False(blind.isPlaying);
		Scene.Run(0.5f);
		Assert.True(blind.isPlaying && fp.isPlaying);
		Assert.Equal(1, lab.teleports);
		Assert.Equal(new Vector3(100, 1, 100), player.transform.position);

		light_mark_s mark = Scene.Make("mark").With<light_mark_s>();
		Scene.Make("ballon", parent: mark.gameObject).With<Renderer>();
		mark.lighthouse = turning.gameObject;
		mark.bound_1 = 300;
		mark.bound_2 = 60;
		mark.color_when_lit = Color.green;
		mark.initial_color = Color.red;
		foreach (float yaw in new float[] { 10, 200, 310 })
		{
			turning.transform.eulerAngles = new Vector3(0, yaw, 0);
			mark.check_lighthouse_rotation();
			mark.check_lighthouse_rotation();
			Assert.Equal(yaw == 200 ? Color.red : Color.green, mark.transform.GetChild(0).renderer.material.color);
		}
	}
}
