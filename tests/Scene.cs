using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds in code what a scene would hold, and does the host's part: frames and input.
static class Scene
{
	/// <summary>
	/// The parent is set before the position, so x, y, z are always world coordinates.
	/// </summary>
	public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	public static T With<T>(this GameObject o) where T : Component, new() { return o.AddComponent<T>(); }

	public static GameObject Box(string name, float x, float y, float z, float size = 1, bool trigger = false, GameObject parent = null)
	{
		GameObject o = Make(name, x, y, z, parent);
		BoxCollider c = o.With<BoxCollider>();
		c.size = new Vector3(size, size, size);
		c.isTrigger = trigger;
		return o;
	}

	// A prefab is a child of an inactive object: no calls, no Find.
	public static GameObject Prefab(string name)
	{
		GameObject holder = Make("prefabs");
		holder.SetActive(false);
		return Make(name, parent: holder);
	}

	public static AnimationClip Clip(this Animation a, string name, float length)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		a.AddClip(clip, name);
		// The first clip added becomes the default.
		if (a.clip == null) a.clip = clip;
		return clip;
	}

	// An object whose Animation holds one clip, its default.
	public static GameObject Animated(string name, string clip = null, float length = 1)
	{
		GameObject o = Make(name);
		o.With<Animation>().Clip(clip ?? name, length);
		return o;
	}

	public static AudioSource Sound(this GameObject o, float length = 0.5f)
	{
		AudioSource a = o.With<AudioSource>();
		a.clip = new AudioClip { length = length };
		return a;
	}

	// The player (tag "Player") with its "Main Camera" child (tag "MainCamera") and its map screen.
	public static GameObject Player(float x, float y, float z)
	{
		GameObject player = Box("avatar", x, y, z);
		player.tag = "Player";
		// The camera is 1.5 above the player's origin. J15 checks 7.5 with the player at 6.
		GameObject cam = Make("Main Camera", x, y + 1.5f, z, player);
		cam.tag = "MainCamera";
		cam.With<Camera>();
		// Map() reads this renderer by its path.
		Make("version003", parent: Make("FBX_main", parent: Make("hand_origin", parent: player))).With<Renderer>();
		player.With<Animation>();
		return player;
	}

	// The jumpr: tag "jumpr", a box, a Rigidbody, child 0 holding "CLOWN" and the neck.
	public static jumpr_s Jumpr(float x, float z, GameObject parent = null)
	{
		GameObject j = Box("jumpr", x, 1, z, 1, parent: parent);
		j.tag = "jumpr";
		j.With<Rigidbody>();
		GameObject model = Make("model", x, 1, z, j), g = model;
		Make("CLOWN", x, 1, z, model).With<Renderer>();
		// Each bone is a child of the one before, so the chain ends at Bone003 under child 0.
		foreach (string part in "jpr_anim/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bone003".Split('/')) g = Make(part, x, 1.5f, z, g);
		jumpr_s s = j.With<jumpr_s>();
		s.speed = 2;
		s.length_of_isblocked_cast = 1;
		return s;
	}

	// What s_mapstate looks up: the device, the screen, the fade object.
	public static s_mapstate MapState(this GameObject player)
	{
		Make("main(vraimodel)", parent: player.transform.FindChild("hand_origin").gameObject);
		s_mapstate state = player.With<s_mapstate>();
		state.fdinout = Make("fdinout", parent: player);
		return state;
	}

	public static GameObject Cam { get { return Camera.main.gameObject; } }

	public static Renderer Map(this GameObject player) { return player.transform.FindChild("hand_origin/FBX_main/version003").renderer; }
	public static Color Footprint(this map_screen m) { return m.transform.GetChild(0).renderer.material.color; }

	// "_game" with a labyrinth of rooms 10 wide: floor, wall (two panels) and spawn_marker prefabs.
	public static T Lab<T>(int width, int height, bool ceiling = false) where T : Labyrinthe, new()
	{
		GameObject floor = Prefab("floor");
		floor.transform.localScale = new Vector3(10, 1, 10);
		floor.tag = "floor";
		floor.With<BoxCollider>();
		floor.With<floor_s>();
		floor.With<Renderer>();
		GameObject wall = Prefab("wall");
		wall.transform.localScale = new Vector3(1, 6, 1);
		wall.With<wall_s>();
		GameObject mur = Make("mur", parent: wall);
		for (int i = 0; i < 2; i++)
		{
			// The panels sit at local x −2.5 and 2.5 and are 5 wide each, so together they span
			// 10. Seen() needs them to stay children 0 and 1.
			GameObject panel = Box("panel" + i, i * 5 - 2.5f, 2.5f, 0, 1, parent: mur);
			panel.GetComponent<BoxCollider>().size = new Vector3(5, 6, 0.2f);
			panel.tag = "wall";
			panel.With<Renderer>();
		}
		T lab = Make("_game").With<T>();
		lab.labyrinth_width = width;
		lab.labyrinth_height = height;
		lab.floor = floor;
		lab.wall = wall;
		lab.ceiling = ceiling;
		lab.spawn_marker = Prefab("spawn_marker");
		return lab;
	}

	// The map screen: footprint child, right and wrong sounds.
	public static map_screen MapScreen()
	{
		GameObject o = Make("m_screen");
		map_screen m = o.With<map_screen>();
		Make("footprint", parent: o).With<Renderer>();
		m.max_nb_of_cases_in_a_row = 4;
		m.length_of_1_blink = 0.4f;
		m.blink_x_times = 2;
		m.c_right = Color.green;
		m.c_wrong = Color.red;
		m.right = Make("right").Sound(0.15f);
		m.wrong = Make("wrong").Sound(0.15f);
		return m;
	}

	public static void Run(float seconds, float dt = 0.1f)
	{
		// The 1e-4 slack absorbs float drift in t, so Run(0.3f) gives 3 frames, not 4.
		for (float t = 0; t < seconds - 1e-4f; t += dt) Engine.Frame(dt);
	}

	public static void Press(KeyCode key)
	{
		// This releases and presses the key, then runs one 0.1 s frame for scripts to read it.
		Input.SetKeyUp(key);
		Input.SetKeyDown(key);
		Engine.Frame(0.1f);
	}

	public static void Go(this GameObject o, float x, float y, float z) { o.transform.position = new Vector3(x, y, z); }
	/// <summary>
	/// This sets x and z to 0, dropping any tilt.
	/// </summary>
	public static void Turn(this GameObject o, float y) { o.transform.eulerAngles = new Vector3(0, y, 0); }
	public static float Z(this GameObject wall) { return wall.transform.eulerAngles.z; }
}

// Each test starts from an empty scene.
public abstract class SceneTest : System.IDisposable
{
	/// <summary>
	/// Engine state is static and shared, so the assembly attribute turns off parallel runs. Each
	/// test clears it and fixes the seed so random picks repeat.
	/// </summary>
	protected SceneTest() { Engine.Clear(); Random.seed = 1; }
	public void Dispose() { Engine.Clear(); }
}
