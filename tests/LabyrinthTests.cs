using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LabyrinthTests : SceneTest
{
	/// <summary>
	/// A wall counts as seen when either of the two panels under its "mur" child is visible.
	/// Scene.Lab puts them at child index 0 and 1.
	/// </summary>
	static bool Seen(GameObject wall)
	{
		Transform mur = wall.transform.GetChild(0);
		return mur.GetChild(0).renderer.isVisible || mur.GetChild(1).renderer.isVisible;
	}

	[Fact]
	public void J01_shifting_labyrinth()
	{
		GameObject player = Scene.Player(5, 1, 5);
		Labyrinthe lab = Scene.Lab<Labyrinthe>(3, 3, ceiling: true);
		Engine.Frame(0.1f);
		Assert.Equal(2, GameObject.Find("floor2_1").GetComponent<floor_s>().i);
		Assert.Equal(1, GameObject.Find("floor2_1").GetComponent<floor_s>().j);
		Assert.NotNull(GameObject.Find("ceil1_1"));
		List<GameObject> walls = lab.array_wall_h.Cast<GameObject>().Concat(lab.array_wall_v.Cast<GameObject>()).Where(w => w != null).ToList();
		Assert.Equal(12, walls.Count);
		// Closed walls sit at z 0 and open ones at 180. No wall may be caught between the two.
		Assert.All(walls, w => Assert.True(w.Z() == 0 || w.Z() == 180));
		Assert.Same(walls[0], GameObject.Find("wall_h_0_0"));

		int rolled = 0, seen = 0;
		for (int step = 0; step < 12; step++)
		{
			// Rooms are 10 wide, so x 15 and x 5 alternate the player between column 1 and column
			// 0, and player_i must follow.
			player.Go(step % 2 == 0 ? 15 : 5, 1, 5);
			var before = walls.ToDictionary(w => w, w => (Seen(w), w.Z()));
			Engine.Frame(0.1f);
			Assert.Equal(step % 2 == 0 ? 1 : 0, lab.player_i);
			foreach (GameObject w in walls)
			{
				// A wall seen in the frame before must keep its angle. Only unseen walls may roll.
				if (before[w].Item1) { seen++; Assert.Equal(before[w].Item2, w.Z()); }
				else if (before[w].Item2 != w.Z()) rolled++;
			}
		}
		Assert.True(seen > 0);
		Assert.True(rolled > 0);

		// wall_s opens a closed blocked_open wall once neither panel is seen.
		GameObject ahead = lab.array_wall_h[0, 0];
		lab.close_all(lab.array_wall_h);
		ahead.GetComponent<wall_s>().blocked_open = true;
		player.Go(5, 1, 5);
		Engine.Frame(0.1f);
		Assert.True(Seen(ahead));
		Assert.Equal(0, ahead.Z());
		player.Turn(180);
		Engine.Frame(0.1f);
		Assert.Equal(180, ahead.Z());
		Engine.Frame(0.1f);
		Assert.False(ahead.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		ahead.GetComponent<wall_s>().blocked_open = false;
		ahead.GetComponent<wall_s>().blocked_closed = true;
		// This angle is just short of open, and blocked_closed must bring it back to 0.
		ahead.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 179.99f));
		Engine.Frame(0.1f);
		Assert.Equal(0, ahead.Z());

		Labyrinthe far = Scene.Lab<Labyrinthe>(1, 1, ceiling: true);
		far.transform.position = new Vector3(100, 10, 100);
		Engine.Frame(0.1f);
		// The ceiling stays 2.5 above its floor after the root has moved.
		Assert.Equal(far.array_floor[0, 0].transform.position + new Vector3(0, 2.5f, 0), far.array_ceiling[0, 0].transform.position);
	}
}
