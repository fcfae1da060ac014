/*
 * Covers triggers that change scenes, toggle objects, run cutscene moves and play sounds, along
 * with the armoire's animation and the screenshot key. Each test places trigger boxes along z with
 * Trigger, moves the player into one with Go, then checks results after timed frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TriggerTests : SceneTest
{
	/// <summary>
	/// A 2-wide trigger at y 1, so a player put at the same x and z lands inside it.
	/// </summary>
	static T Trigger<T>(float z, float x = 0) where T : Component, new() { return Scene.Box(typeof(T).Name, x, 1, z, 2, true).With<T>(); }

	[Fact]
	public void J19_scene_changes()
	{
		GameObject player = Scene.Player(0, 1, 0);
		player.animation.Clip("av_fadeout", 0.5f);
		Trigger<script_change_scene>(10).SceneToLoad = 3;
		Trigger<tuto2_trig_av_fall>(20);
		trig_ferme_porte_tr1 porte = Trigger<trig_ferme_porte_tr1>(30);
		porte.to_animate = Scene.Animated("porte", "porte_nextmaze2", 0.5f);
		porte.collider_dontleave = Scene.Make("dontleave");
		porte.collider_dontleave.SetActive(false);
		porte.soundclosed = Scene.Make("closed").Sound(0.5f);
		porte.SwitchToSceneNb = 7;
		Trigger<cr2_trig_animfadeout>(40);
		// z 10 loads SceneToLoad 3; z 20's tuto2_trig_av_fall, given no level here, is expected to
		// load 2.
		int[] levels = { 3, 2 };
		for (int n = 0; n < 2; n++)
		{
			player.Go(0, 1, 10 * (n + 1));
			Engine.Frame(0.1f);
			Assert.Equal(levels[n], Application.loadedLevel);
		}
		// After 0.3 s collider_dontleave is on; by 0.8 s the close sound plays with the level
		// unchanged, and by 1.3 s level 7 loads.
		player.Go(0, 1, 30);
		Scene.Run(0.3f);
		Assert.True(porte.collider_dontleave.activeSelf);
		Scene.Run(0.5f);
		Assert.True(porte.soundclosed.isPlaying);
		Assert.Equal(2, Application.loadedLevel);
		Scene.Run(0.5f);
		Assert.Equal(7, Application.loadedLevel);

		GameObject end = Scene.Animated("end", "credits", 0.5f);
		end.With<s_endscene_switch>().switch_to_scene = 9;
		end.animation.Play();
		// The switch waits for the 0.5 s credits clip: nothing at 0.3 s, level 9 by 0.7 s.
		Scene.Run(0.3f);
		Assert.Equal(7, Application.loadedLevel);
		Scene.Run(0.4f);
		Assert.Equal(9, Application.loadedLevel);
		Object.Destroy(end);

		player.Go(0, 1, 40);
		Scene.Run(0.3f);
		Assert.Equal(9, Application.loadedLevel);
		Scene.Run(0.4f);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void J20_trigger_switches()
	{
		GameObject player = Scene.Player(0, 1, -50);
		CharacterMotor motor = player.With<CharacterMotor>();
		script_set_active set = Trigger<script_set_active>(10);
		set.things_to_activate = new[] { Scene.Make("shown") };
		set.things_to_activate[0].SetActive(false);
		set.things_to_deactivate = new[] { Scene.Make("hidden") };
		GameObject room = Scene.Make("room");
		Trigger<set_active_on_exit>(20).transform.parent = room.transform;
		cr2_trig_checkpoint checkpoint = Trigger<cr2_trig_checkpoint>(30);
		checkpoint.trampo = Scene.Make("trampo");
		checkpoint.there = new Vector3(1, 2, 3);
		Scene.Box("trampo", 0, 0, 40, 1, true).With<trampo_s>().bounce_velocity = 10;
		s_stopbeingslow slow = Trigger<s_stopbeingslow>(-20, 50);
		// Holds the vertical axis for 1 s and returns the z gained, so speed changes show as
		// distance.
		float Walk(float v)
		{
			float z = player.transform.position.z;
			Input.SetAxis("Vertical", v);
			Scene.Run(1);
			Input.SetAxis("Vertical", 0);
			return player.transform.position.z - z;
		}
		Assert.Equal(3, Walk(1), 0.01f);
		// Entering s_stopbeingslow deactivates it, after which one second covers 8 forward and 6
		// backward instead of 3.
		player.Go(50, 1, -20);
		Scene.Run(0.2f);
		Assert.False(slow.gameObject.activeSelf);
		player.Go(0, 1, -50);
		Assert.Equal(8, Walk(1), 0.01f);
		Assert.Equal(-6, Walk(-1), 0.01f);

		// Stopping at 25 leaves set_active_on_exit, whose box spans 19 to 21, which is expected to
		// deactivate its parent room.
		foreach (float z in new float[] { 10, 20, 25, 30 })
		{
			player.Go(0, 1, z);
			Scene.Run(0.2f);
		}
		Assert.True(set.things_to_activate[0].activeSelf);
		Assert.False(set.things_to_deactivate[0].activeSelf || set.gameObject.activeSelf || room.activeSelf);
		Assert.Equal(checkpoint.there, checkpoint.trampo.transform.localPosition);

		player.Go(0, 1, 40);
		float top = 0;
		bool landed = false;
		// Over 3 s the bounce must lift the player above 4 and bring it back to exactly y 1.
		for (int f = 0; f < 30; f++)
		{
			Engine.Frame(0.1f);
			top = System.Math.Max(top, player.transform.position.y);
			landed |= top > 4 && player.transform.position.y == 1;
		}
		Assert.True(landed);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J21_cutscene_move(bool position)
	{
		GameObject player = Scene.Player(0, 1, 0);
		player.Turn(30);
		s_mapstate state = player.MapState();
		// has_map first equals position, which fails the lerp's condition in both cases:
		// only_if_hasmap with no map, or only_if_NOThasmap with a map.
		state.has_map = position;
		MouseLook look = Scene.Cam.With<MouseLook>();
		Scene.Cam.transform.eulerAngles = new Vector3(20, 30, 0);
		lerpto lerp = Trigger<lerpto>(10);
		lerp.t = Scene.Make("t", 0, 1, 20);
		lerp.t.Turn(90);
		lerp.lerp_time = 1;
		lerp.lerp_only_position = lerp.only_if_NOThasmap = position;
		lerp.only_if_hasmap = !position;
		lerp.next_avatar = Scene.Make("next_avatar");
		lerp.next_avatar.SetActive(false);
		lerp.to_animate_after = Scene.Animated("after", "after", 2);
		player.Go(0, 1, 10);
		Scene.Run(0.5f);
		Assert.Equal(10, player.transform.position.z);
		// Flipping has_map meets the condition, and the player leaves and re-enters the trigger.
		state.has_map = !position;
		player.Go(0, 1, 0);
		Scene.Run(0.2f);
		player.Go(0, 1, 10);
		Scene.Run(0.6f);
		// 0.6 s into the 1 s move toward t at z 20, the player is expected between z 13 and 17.
		Assert.InRange(player.transform.position.z, 13, 17);
		Assert.Equal(position, look.enabled);
		if (position) Assert.Equal(30, player.transform.eulerAngles.y, 0.01f);
		else Assert.InRange(player.transform.eulerAngles.y, 50, 80);
		Assert.Equal(position, Scene.Cam.transform.eulerAngles.x > 15);
		Scene.Run(0.6f);
		Assert.False(player.activeSelf || lerp.gameObject.activeSelf);
		Assert.True(lerp.next_avatar.activeSelf && lerp.to_animate_after.animation.isPlaying);
		// The next avatar keeps the player's yaw of 30 in position-only mode, and 0 otherwise.
		Assert.Equal(position ? 30 : 0, lerp.next_avatar.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void J22_wardrobe()
	{
		GameObject wardrobe = Scene.Animated("armoire", "Take 001", 2);
		GameObject door = Scene.Make("door", 1, 2, 3, wardrobe);
		armoire_s armoire = wardrobe.With<armoire_s>();
		armoire.sound_open = new AudioClip { length = 0.5f };
		armoire.sound_close = new AudioClip { length = 0.5f };
		AnimationState take = wardrobe.animation["Take 001"];
		// Left alone, the animation stays still at time 0.
		Scene.Run(0.5f);
		Assert.Equal(0, take.speed);
		Assert.Equal(0, take.time);
		AudioClip[] sounds = { armoire.sound_open, armoire.sound_close };
		// The first Space plays the open sound as a one-shot at the door and runs the clip
		// forward; the second plays the close sound and runs it back to 0.
		for (int n = 0; n < 2; n++)
		{
			Scene.Press(KeyCode.Space);
			GameObject shot = GameObject.Find("One shot audio");
			Assert.Same(sounds[n], shot.audio.clip);
			Assert.Equal(door.transform.position, shot.transform.position);
			Assert.Equal(n == 0 ? 1 : -1, take.speed);
			Scene.Run(2.5f);
			Assert.Equal(0, take.speed);
			if (n == 0) Assert.True(take.time > 2);
		}
		Assert.Equal(0, take.time);
	}

	[Fact]
	public void J23_sounds()
	{
		GameObject player = Scene.Player(0, 1, -50);
		player.With<CharacterMotor>();
		GameObject source = Scene.Make("steps_source", parent: player);
		AudioSource steps = source.Sound(0.15f);
		source.With<steps_sounds>().d_between_sounds = 2;
		cyl_wind_s wind = Scene.Make("wind").With<cyl_wind_s>();
		wind.gameObject.Sound(10).volume = 0;
		int played = 0;
		void Walk(float v, float seconds)
		{
			Input.SetAxis("Vertical", v);
			// seconds * 10 - 0.5 rounds to whole 0.1 s frames: 1.6 s gives 16 frames.
			for (int f = 0; f < seconds * 10 - 0.5f; f++)
			{
				bool was = steps.isPlaying;
				Engine.Frame(0.1f);
				if (steps.isPlaying && !was) played++;
			}
		}
		// One step sound in the first 1.6 s, none in the next 0.8 s, a second in the 0.3 s after;
		// the wind's volume follows the axis value, 0.5 and then 1.
		Walk(0.5f, 1.6f);
		Assert.Equal(1, played);
		Assert.Equal(0.5f, wind.audio.volume);
		Walk(0.5f, 0.8f);
		Assert.Equal(1, played);
		Walk(0.1f, 0.3f);
		Assert.Equal(2, played);
		Walk(1, 0.3f);
		Assert.Equal(1, wind.audio.volume);

		GameObject anim = Scene.Animated("anim", "move", 1), once = Scene.Animated("once", "move", 1);
		anim.Sound(5);
		once.Sound(0.8f);
		anim.With<s_soundforanim>();
		once.With<s_soundforanim>().playonce = true;
		anim.animation.Play();
		once.animation.Play();
		Scene.Run(0.5f);
		Assert.True(anim.audio.isPlaying && once.audio.isPlaying);
		// By 1.6 s the 5 s sound has stopped along with its 1 s animation, and the playonce sound
		// does not restart on a replay.
		Scene.Run(1.1f);
		Assert.False(anim.audio.isPlaying || once.audio.isPlaying);
		once.animation.Play();
		Scene.Run(0.2f);
		Assert.False(once.audio.isPlaying);

		cr2_switch_music music = Trigger<cr2_switch_music>(10);
		music.loop1 = Scene.Make("loop1").Sound(100);
		music.loop2 = Scene.Make("loop2").Sound(100);
		music.loop1.Play();
		s_pqp pqp = Trigger<s_pqp>(20);
		pqp.gameObject.Sound(1);
		// With the axis at 0 the player stays where Go puts it, so each single frame tests entry
		// alone.
		Input.SetAxis("Vertical", 0);
		player.Go(0, 1, 10);
		Engine.Frame(0.1f);
		Assert.False(music.loop1.isPlaying);
		Assert.True(music.loop2.isPlaying);
		player.Go(0, 1, 20);
		Engine.Frame(0.1f);
		Assert.True(pqp.audio.isPlaying);
	}

	[Fact]
	public void J24_screenshot()
	{
		string dir = Directory.CreateTempSubdirectory().FullName, old = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try
		{
			// screenshot_1.png already exists, so the two presses are expected to write 2 and 3,
			// skipping the taken name.
			File.WriteAllText("screenshot_1.png", "");
			Scene.Make("camera").With<TakeScreenshot>();
			Scene.Press(KeyCode.F9);
			Scene.Press(KeyCode.F9);
			Assert.Equal(new[] { "screenshot_1.png", "screenshot_2.png", "screenshot_3.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
			Assert.NotEmpty(File.ReadAllBytes("screenshot_3.png"));
		}
		finally { Directory.SetCurrentDirectory(old); }
	}
}
