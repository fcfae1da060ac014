using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeviceTests : SceneTest
{
	[Fact]
	public void J13_map_device()
	{
		GameObject player = Scene.Player(0, 1, 0);
		s_mapstate state = player.MapState();
		state.has_map = false;
		player.animation.Clip("avatar_raise_map", 0.5f);
		player.animation.Clip("avatar_lower_map", 0.5f);
		MouseLook[] looks = { player.With<MouseLook>(), Scene.Cam.With<MouseLook>() };
		s_takemap take = Scene.Box("takemap", 0, 1, 20, 2, true).With<s_takemap>();
		take.to_disappear = Scene.Make("map_on_table");
		take.conf = Scene.Make("conf");
		take.conf.With<s_confettis_mp>().particles = new[] { Scene.Make("p").With<ParticleSystem>() };
		take.to_animate_after_use = Scene.Animated("door_a");
		take.to_animate_2 = Scene.Animated("door_b");
		take.newmap = new Material();
		trig_panotr_tourne pano = Scene.Box("pano", 0, 1, 10, 2, true).With<trig_panotr_tourne>();
		pano.tmap = take.gameObject;
		pano.ptr = Scene.Animated("ptr");
		pano.nextmazedoor = Scene.Animated("nextmazedoor");
		s_dropmap drop = Scene.Box("dropmap", 0, 1, 40, 2, true).With<s_dropmap>();
		drop.gameObject.With<Animation>().Clip("drop", 1);
		drop.to_appear = Scene.Make("map_on_stand");
		drop.pointlight = Scene.Make("pointlight");
		drop.to_animate_after_use = Scene.Animated("door_c");
		hand_behavior hand = Scene.Make("hand").With<hand_behavior>();
		Scene.Run(0.2f);
		Assert.False(GameObject.Find("version003") || GameObject.Find("main(vraimodel)") || drop.to_appear.activeSelf);
		player.Go(0, 1, 10);
		Scene.Run(0.2f);
		Assert.False(pano.ptr.animation.isPlaying);

		player.Go(0, 1, 20);
		Scene.Run(0.2f);
		Assert.True(take.conf.GetComponent<s_confettis_mp>().particles[0].isPlaying && player.animation.isPlaying && state.has_map && state.fdinout.activeSelf);
		Assert.False(take.to_disappear.activeSelf || looks[0].enabled || looks[1].enabled);
		Assert.Same(take.newmap, player.Map().material);
		Assert.True(GameObject.Find("version003") && GameObject.Find("main(vraimodel)"));
		Scene.Run(0.5f);
		Assert.True(looks[0].enabled && looks[1].enabled && take.has_been_used);
		Assert.False(state.fdinout.activeSelf);
		for (int n = 0; n < 2; n++)
		{
			player.Go(0, 1, 30);
			Engine.Frame(0.1f);
			Assert.Equal(n == 0, take.to_animate_after_use.animation.isPlaying && take.to_animate_2.animation.isPlaying);
			Scene.Run(1.1f);
			player.Go(0, 1, 20);
			Scene.Run(0.2f);
		}
		player.Go(0, 1, 10);
		Engine.Frame(0.1f);
		Assert.True(pano.ptr.animation.isPlaying && pano.nextmazedoor.animation.isPlaying);

		player.Go(0, 1, 40);
		Scene.Run(0.2f);
		Assert.True(player.animation["avatar_lower_map"].time > 0);
		Assert.False(looks[0].enabled || looks[1].enabled);
		Scene.Run(0.5f);
		Assert.True(drop.to_appear.activeSelf && drop.animation.isPlaying && drop.to_animate_after_use.animation.isPlaying);
		Assert.False(state.has_map || drop.pointlight.activeSelf);

		Scene.Cam.transform.eulerAngles = new Vector3(20, 0, 0);
		state.dead = true;
		Scene.Run(0.2f);
		Assert.Equal(340, hand.transform.eulerAngles.z);
		Assert.True(state.fdinout.activeSelf);
	}

	// A vswitch: "switch" (Renderer, box) holding a Light and the eye's animation, whose child 1 is the eye.
	static vswitch_s Switch(string name, float x, float z)
	{
		GameObject root = Scene.Make(name, x, 2.5f, z), sw = Scene.Box("switch", x, 2.5f, z, 1, parent: root);
		sw.With<Renderer>();
		Scene.Make("light", x, 2.5f, z, sw).With<Light>();
		GameObject anim = Scene.Make("eye_anim", x, 2.5f, z, sw);
		anim.With<Animation>().Clip("idle", 1);
		Scene.Make("lid", x, 2.5f, z, anim);
		Scene.Make("eye", x, 2.5f, z, anim).With<Renderer>();
		vswitch_s v = root.With<vswitch_s>();
		v.delay_on = v.delay_off = 0.5f;
		v.start_color = Color.red;
		v.end_color = Color.green;
		return v;
	}

	[Fact]
	public void J14_eye_switches_and_doors()
	{
		GameObject player = Scene.Player(0, 1, 0);
		vswitch_s a = Switch("a", 0, 10), b = Switch("b", 30, 10);
		a.door = Scene.Make("door_a", 0, 0, 12);
		a.door_upto = 3;
		a.door_speed = a.door_down_speed = 2;
		AudioSource[] sounds = { a.s_going_up = Scene.Make("going_up").Sound(5), a.s_up = Scene.Make("up").Sound(0.15f), a.s_going_down = Scene.Make("going_down").Sound(5), a.s_down = Scene.Make("down").Sound(0.15f) };
		doublevswitch_lift lift = Scene.Make("lift").With<doublevswitch_lift>();
		lift.door = Scene.Make("lift_door");
		lift.switch_a = a.gameObject;
		lift.switch_b = b.gameObject;
		lift.upto_1 = 2;
		lift.upto_2 = 4;
		lift.upto_1and2 = 6;
		lift.door_speed = 4;
		var heard = new List<int>();
		void Run(float seconds)
		{
			for (int f = 0; f < seconds * 10; f++)
			{
				bool[] before = sounds.Select(s => s.isPlaying).ToArray();
				Engine.Frame(0.1f);
				for (int i = 0; i < 4; i++) if (sounds[i].isPlaying && !before[i]) heard.Add(i);
			}
		}
		Run(0.3f);
		heard.Clear();
		Assert.Equal("going_on", a.current_state);
		Assert.InRange(a.transform.GetChild(0).GetChild(0).GetComponent<Light>().range, 3, 6);
		Run(0.3f);
		Assert.Equal("on", a.current_state);
		Assert.Equal(Color.green, a.transform.GetChild(0).GetChild(1).GetChild(1).renderer.material.color);
		Run(2);
		Assert.Equal(3, a.door.transform.position.y);
		Assert.Equal(2, lift.door.transform.position.y, 0.4f);
		player.Go(30, 1, 0);
		Run(2.5f);
		Assert.Equal(0, a.door.transform.position.y);
		Assert.Equal(new[] { 0, 1, 2, 3 }, heard);
		Assert.Equal(4, lift.door.transform.position.y, 0.4f);
		player.Go(15, 1, -40);
		Run(2);
		Assert.Equal(6, lift.door.transform.position.y, 0.4f);
		player.Turn(180);
		Run(3);
		Assert.True(lift.door.transform.position.y <= 0);

		player.Go(0, 1, 0);
		player.Turn(0);
		Scene.Box("cover", 0, 2.5f, 5, 4);
		Run(1);
		Assert.Equal("off", a.current_state);

		a.enabled = false;
		Scene.Box("eyes_trigger", 0, 1, -10, 2, true).With<cr2_activate_eyes>().switches = new[] { a.gameObject };
		cr2_OPENFINALDOOR final = Scene.Box("final_trigger", 0, 1, -20, 2, true).With<cr2_OPENFINALDOOR>();
		final.FINALDOOR = Scene.Animated("FINALDOOR");
		player.Go(0, 1, -10);
		Engine.Frame(0.1f);
		Assert.True(a.enabled);
		Assert.False(GameObject.Find("eyes_trigger"));
		player.Go(0, 1, -20);
		Engine.Frame(0.1f);
		Assert.True(final.FINALDOOR.animation.isPlaying);
	}
}
