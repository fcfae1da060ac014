// The start: builds the tutorial scene in code (scenes are not in the repository), does the host's part
// (frames, the player's moves and key presses) and prints what the game's scripts computed.
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Set by Build and read by Walk, Print and Main, so Build must run before any of them.
	/// </summary>
	static GameObject player;
	static script_tuto game;
	static map_screen screen;
	static Material[] maps;

	/// <summary>
	/// The object is made at the world origin and then parented. The stub's parent setter keeps its
	/// world position and scale, so the parent only shapes localPosition values set later.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Each call makes a fresh inactive holder named prefabs. The returned object keeps activeSelf
	/// true but is inactive in the hierarchy.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject holder = Make("prefabs");
		holder.SetActive(false);
		return Make(name, holder);
	}

	static void Build()
	{
		GameObject floor = Prefab("floor");
		floor.transform.localScale = new Vector3(10, 1, 10);
		floor.AddComponent<floor_s>();
		floor.AddComponent<Renderer>();
		GameObject wall = Prefab("wall");
		wall.transform.localScale = new Vector3(1, 6, 1);
		wall.AddComponent<wall_s>();
		// Parented at the origin, mur keeps world scale 1 under the (1, 6, 1) wall, so its local
		// scale becomes (1, 1/6, 1). The panels' local offsets of -2.5 and 2.5 (for i = 0 and 1)
		// are therefore world units.
		GameObject mur = Make("mur", wall);
		for (int i = 0; i < 2; i++)
		{
			GameObject panel = Make("panel" + i, mur);
			panel.transform.localPosition = new Vector3(i * 5 - 2.5f, 2.5f, 0);
			panel.AddComponent<Renderer>();
		}

		player = Make("avatar");
		player.tag = "Player";
		player.transform.position = new Vector3(5, 1, 5);
		GameObject cam = Make("Main Camera", player);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The nested names match the path Print passes to FindChild to read this renderer's
		// material name.
		Make("version003", Make("FBX_main", Make("hand_origin", player))).AddComponent<Renderer>();

		screen = Make("m_screen").AddComponent<map_screen>();
		// footprint is the screen's first child, the one Print reads with GetChild(0).
		Make("footprint", screen.gameObject).AddComponent<Renderer>();
		screen.max_nb_of_cases_in_a_row = 3;
		screen.is_odd = true;
		screen.length_of_1_blink = 0.4f;
		screen.blink_x_times = 3;
		screen.c_right = Color.green;
		screen.c_wrong = Color.red;
		screen.right = Make("right_sound").AddComponent<AudioSource>();
		screen.right.clip = new AudioClip { length = 0.2f };
		screen.wrong = Make("wrong_sound").AddComponent<AudioSource>();
		screen.wrong.clip = new AudioClip { length = 0.2f };

		// Each door is named door_1 to door_3, so Print can find it by name and report its height.
		for (int n = 1; n <= 3; n++)
		{
			door_switch s = Make("liftable_wall_" + n).AddComponent<door_switch>();
			s.door = Make("door_" + n, s.gameObject);
			s.door_upto = 5;
			s.door_speed = 2.5f;
		}

		game = Make("_game").AddComponent<script_tuto>();
		game.labyrinth_width = 3;
		game.labyrinth_height = 3;
		game.floor = floor;
		game.wall = wall;
		game.ceiling = false;
		game.spawn_marker = Prefab("spawn_marker");
		maps = new Material[] { new Material { name = "map_step_1" }, new Material { name = "map_step_2" }, new Material { name = "map_step_3" } };
		game.maps = maps;
	}

	static void Frames(float seconds)
	{
		// Steps in 0.1 s frames and truncates the count: Frames(3) runs 30 frames and Frames(0.2f)
		// runs 2.
		for (int i = 0; i < (int)(seconds * 10); i++) Engine.Frame(0.1f);
	}

	static void Walk(float x, float z)
	{
		Vector3 from = player.transform.position, to = new Vector3(x, from.y, z);
		// Ten equal steps at a fixed height, each followed by one frame. At i = 10 Lerp reaches
		// the target exactly, so the player ends on (x, z).
		for (int i = 1; i <= 10; i++)
		{
			player.transform.position = Vector3.Lerp(from, to, i / 10f);
			Engine.Frame(0.1f);
		}
	}

	static void Reveal()
	{
		Input.SetKeyUp(KeyCode.M);
		Frames(3);
	}

	static void Print(string step)
	{
		Color fb = screen.transform.GetChild(0).renderer.material.color;
		// The colours compare exactly, so any other colour, such as a blend between them, prints
		// none.
		string colour = fb == screen.c_right ? "right" : fb == screen.c_wrong ? "wrong" : "none";
		Console.Write(step.PadRight(30) + " room (" + game.player_i + "," + game.player_j + ")  footprint " + colour.PadRight(5) + "  walls");
		// Door heights print with one decimal, in order from door 1 to door 3.
		for (int n = 1; n <= 3; n++) Console.Write(" " + GameObject.Find("door_" + n).transform.position.y.ToString("0.0"));
		Console.WriteLine("  map " + player.transform.FindChild("hand_origin/FBX_main/version003").renderer.material.name);
	}

	static void Main()
	{
		Build();
		Frames(0.2f);
		Print("start in (0,0)");
		Reveal();
		Print("reveal in (0,0)");
		Walk(15, 5);
		Reveal();
		Print("reveal in (1,0)");
		Walk(25, 15);
		Reveal();
		Print("reveal in (2,1)");
		Walk(25, 25);
		Reveal();
		Print("reveal in (2,2)");
		// This walk ends past z = 45 with no reveal. loadedLevel then shows which level the run
		// ended in.
		Walk(25, 50);
		Print("walk past z 45");
		Console.WriteLine("loaded level: " + Application.loadedLevel);
	}
}
