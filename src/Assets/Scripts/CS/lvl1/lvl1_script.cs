/*
 * Runs level 1's challenge room as a one-way sequence. The jumpr is set to move to spots and is
 * hidden at start. As the player passes one unit beyond door1 on z, then door2 and door4 on x, the
 * stage advances. The first advance shows the jumpr, and its target moves through spot_1, spot_2
 * and spot_3.
 */
using UnityEngine;

public class lvl1_script : MonoBehaviour {

	public GameObject spot_1;
	public GameObject spot_2;
	public GameObject spot_3;

	GameObject player;
	GameObject door1;
	GameObject door2;
	GameObject door4;

	GameObject jumpr;
	jumpr_s jumpr_s;

	string	lvl_part;

	/// <summary>
	/// Stages go from 1 to 4 and are tested in order within one Update, so several can advance in
	/// the same frame.
	/// </summary>
	int chlg_part;

	Vector3 ppos;
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		this.door1 = GameObject.Find("door1");
		this.door2 = GameObject.Find("door2");
		this.door4 = GameObject.Find("door4");

		this.jumpr = GameObject.Find("jumpr");
		this.jumpr_s = this.jumpr.GetComponent<jumpr_s>();
		this.jumpr_s.Moves = jumpr_s.moves.to_spots;
		this.jumpr.SetActive(false);

		this.lvl_part = "challenge_room";
		this.chlg_part = 1;
	}

	void Update () {
		ppos = player.transform.position;
		if (lvl_part == "challenge_room") {
			if (chlg_part == 1) {
				if (ppos.z > this.door1.transform.position.z + 1f) {
					chlg_part = 2;
					this.jumpr.SetActive(true);
					this.jumpr_s.spot = spot_1;
				}
			}
			if (chlg_part == 2) {
				if (ppos.x > this.door2.transform.position.x + 1f) {
					chlg_part = 3;
					this.jumpr_s.spot = spot_2;
				}
			}
			if (chlg_part == 3) {
				if (ppos.x > this.door4.transform.position.x + 1f) {
					chlg_part = 4;
					this.jumpr_s.spot = spot_3;
				}
			}
		}
	}
}
