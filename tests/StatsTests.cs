/*
 * Plays whole tries in a 3×3 labyrinth, walking and then standing still, and checks what is shown
 * after a win: floor tints, time labels, a saved png, GUI bars and totals across two tries. The
 * test runs in a temporary directory, which is restored in finally, because the png is written to
 * the current directory.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StatsTests : SceneTest
{
	/// <summary>
	/// Walks forward, then puts the player in cell [1,0], since rooms are 10 wide, and stands there
	/// before pressing M.
	/// </summary>
	static void Play(GameObject player, float moving, float standing)
	{
		Input.SetAxis("Vertical", 1);
		Scene.Run(moving, 0.25f);
		player.Go(15, 1, 5);
		Input.SetAxis("Vertical", 0);
		Scene.Run(standing, 0.25f);
		Scene.Press(KeyCode.M);
	}

	/// <summary>
	/// Counts DrawTexture calls whose second argument equals y; Number reads the whole seconds
	/// after a prefix in the drawn text.
	/// </summary>
	static int Bars(float y) { return GUI.drawn.Count(l => l.StartsWith("DrawTexture (") && l.Split(", ")[1] == y.ToString()); }
	static int Number(string prefix) { return int.Parse(Regex.Match(string.Join("\n", GUI.drawn), prefix + @"(\d+)s").Groups[1].Value); }

	[Fact]
	public void J03_play_statistics()
	{
		string dir = Directory.CreateTempSubdirectory().FullName, old = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try
		{
			GameObject player = Scene.Player(5, 1, 5);
			Labyrinthe lab = Scene.Lab<Labyrinthe>(3, 3);
			Scene.Make("loosecam").With<Camera>();
			lab.hm_txt = Scene.Prefab("hm_txt").With<TextMesh>();
			lab.hm_txt.tag = "hm";
			Engine.Frame(0.25f);
			Play(player, 2, 3);
			lab.On_win();
			Engine.Frame(0.25f);

			// Cell [1,0], where the player stood for 3 s, is expected redder than cell [0,0],
			// which was walked across; unvisited [2,2] stays white.
			Color moved = lab.array_floor[0, 0].renderer.material.color, stood = lab.array_floor[1, 0].renderer.material.color;
			Assert.True(stood.g < moved.g && stood.r == 1);
			Assert.Equal(Color.white, lab.array_floor[2, 2].renderer.material.color);
			string[] texts = GameObject.FindGameObjectsWithTag("hm").Select(o => o.GetComponent<TextMesh>().text).ToArray();
			Assert.Equal(2, texts.Length);
			Assert.All(texts, t => Assert.Matches(@"^\d+s \(\d+%\)$", t));
			Assert.Equal(lab.array_floor[0, 0].transform.position, GameObject.Find("spawn_marker(Clone)").transform.position);
			Assert.NotEmpty(Directory.GetFiles(dir, "*.png"));
			Assert.True(lab.loosecam.activeInHierarchy);
			Assert.Contains(GUI.drawn, l => l.Contains("TRY #1"));
			int first = Number(" PLAY TIME : ");
			Assert.Equal(first, Number("TOTAL PLAY TIME : "));
			Assert.Equal(6, Bars(120));

			// The second try's six bars are expected at y 170, under the first try's at 120, and
			// the total grows by 3 s.
			lab.Start_next_try();
			Assert.False(lab.loosecam.activeSelf);
			player.Go(5, 1, 5);
			Input.SetAxis("Vertical", 1);
			Scene.Run(1.5f, 0.25f);
			Play(player, 0, 2);
			lab.On_win();
			Engine.Frame(0.25f);
			Assert.Contains(GUI.drawn, l => l.Contains("TRY #2"));
			Assert.Equal(6, Bars(120));
			Assert.Equal(6, Bars(170));
			Assert.Equal(first + 3, Number("TOTAL PLAY TIME : "));
		}
		finally { Directory.SetCurrentDirectory(old); }
	}
}
