/*
 * Level controller built on Labyrinthe that runs three stages named in lvl_part:
 * "lab_no_lighthouse", then "conveyor_room", then "lab_solve". Start looks up scene objects by
 * name, hides LDpreprod and floor [3,3], opens every wall and pins some open or closed. Each
 * Update keeps the lighthouse at the lift's height. Falling below the toboggan moves the player
 * into LDpreprod and starts the conveyor stage. The lift reaching the top starts the solve stage,
 * where balloons are recoloured every frame. tp_player places the player according to the current
 * stage.
 */
using UnityEngine;

public class lvl_preprod_script : Labyrinthe {

	public GameObject lift; // Elevator.
	public GameObject conveyor_room;
	private GameObject ldpreprod; // Ld in the tuto part preprod version.
	private GameObject ldpreprod2;	// Ld in the second part.
	private Vector3 ppos_relative_to_ldpreprod2;
	public GameObject[] balloons;
	private GameObject lighthouse;
	private GameObject lighthouse2;
	private float elapsed;
	private float elapsed_kbj;
	private string lvl_part = "lab_no_lighthouse"; // Semi state machine because of the lights.

	// Use this for initialization
	public override void Start () {
		base.Start();
		Screen.showCursor = false;

		lighthouse = GameObject.Find("lighthouse");
		lighthouse2 = GameObject.Find("lighthouse_2");
		ldpreprod = GameObject.Find("LDpreprod");
		ldpreprod2 = GameObject.Find("LDpreprod2");
		// Gives both lighthouse_s components a reference to this controller; the guard checks only
		// for the first lighthouse.
		if (GameObject.Find("lighthouse")) {GameObject.Find("lighthouse").GetComponent<lighthouse_s>().labyrinthe = this; GameObject.Find("lighthouse_2").GetComponent<lighthouse_s>().labyrinthe = this;}
		ldpreprod.SetActive(false);
		// Floor [3,3] stays hidden until the player drops into the conveyor room, where it is
		// reactivated.
		array_floor[3,3].SetActive(false);
		open_all(array_wall_h);
		open_all(array_wall_v);
		// wall_s reasserts blocked_open and blocked_closed every frame, so these walls keep
		// returning to open or closed whenever they are unseen.
		array_wall_v[0,1].GetComponent<wall_s>().blocked_open = true;
		array_wall_v[1,1].GetComponent<wall_s>().blocked_open = true;
		array_wall_h[1,0].GetComponent<wall_s>().blocked_open = true;
		array_wall_h[1,1].GetComponent<wall_s>().blocked_open = true;
		array_wall_v[2,1].GetComponent<wall_s>().blocked_closed = true;
		array_wall_h[1,2].GetComponent<wall_s>().blocked_closed = true;
	}
	public override void tp_player() {
		Debug.Log("TPLLOLOLOLOLL : " + lvl_part);
		if (lvl_part == "conveyor_room") {
			Debug.Log("convdfuirvhnrioooommm : " + lvl_part);
			// Conveyor respawn ranges: x in 9..26, z in -30..-27, yaw in 125..260 degrees, at a
			// fixed height of -8.05.
			float x = 9 + Random.value * 17;
			float z = -27 - Random.value * 3;
			float new_player_rot = 125 + Random.value * 135;
			player.transform.position = new Vector3(x,-8.05f,z);
			player.transform.rotation = Quaternion.Euler(new Vector3(player.transform.rotation.eulerAngles.x,new_player_rot,player.transform.rotation.eulerAngles.z));
		}
		if (lvl_part == "lab_solve") {
			Debug.Log("labsooooolve : " + lvl_part);
			// Random.value can return exactly 1, which makes room 4; the default branch catches
			// that and treats it like room 0.
			int room = (int) (Random.value * 4);
			float new_x, new_z, new_player_rot, new_lighthouse_rot;
			// Each room pairs the player yaw with a lighthouse yaw 90 degrees lower, modulo 360:
			// player 90 with lighthouse 0, player 0 with lighthouse 270, player 270 with
			// lighthouse 180, and player 180 with lighthouse 90.
			switch (room) {
			default:
				new_x = array_floor[0,1].transform.position.x;
				new_z = array_floor[0,1].transform.position.z;
				new_player_rot = 90f;
				new_lighthouse_rot = 0f;
				break;
			case 1:
				new_x = array_floor[1,0].transform.position.x;
				new_z = array_floor[1,0].transform.position.z;
				new_player_rot = 0f;
				new_lighthouse_rot = 270f;
				break;
			case 2:
				new_x = array_floor[2,1].transform.position.x;
				new_z = array_floor[2,1].transform.position.z;
				new_player_rot = 270f;
				new_lighthouse_rot = 180f;
				break;
			case 3:
				new_x = array_floor[1,2].transform.position.x;
				new_z = array_floor[1,2].transform.position.z;
				new_player_rot = 180f;
				new_lighthouse_rot = 90f;
				break;
			}
			player.transform.position = new Vector3(new_x,player.transform.position.y,new_z);
			player.transform.rotation = Quaternion.Euler(new Vector3(player.transform.rotation.eulerAngles.x,new_player_rot,player.transform.rotation.eulerAngles.z));
			// The lighthouse copies the player's pitch and roll and takes only the chosen yaw.
			lighthouse.transform.rotation = Quaternion.Euler(new Vector3(player.transform.rotation.eulerAngles.x,new_lighthouse_rot,player.transform.rotation.eulerAngles.z));
		}
	}

	// Update is called once per frame
	public override void Update () {
		base.Update();
		lighthouse.transform.position = new Vector3(lighthouse.transform.position.x,ldpreprod.transform.FindChild("lift").position.y,lighthouse.transform.position.z);
		// Once the lift reports it is up, floor [1,1] is put back at height 0 with a solid
		// collider, the lift and LDpreprod are deactivated, and the stage becomes lab_solve.
		if (ldpreprod.transform.FindChild("lift").GetComponent<lift_s>().is_up) {
			array_floor[1,1].transform.position = new Vector3(array_floor[1,1].transform.position.x,0,array_floor[1,1].transform.position.z);
			array_floor[1,1].GetComponent<BoxCollider>().isTrigger = false;
			ldpreprod.transform.FindChild("lift").gameObject.SetActive(false);
			ldpreprod.SetActive(false);
			lvl_part = "lab_solve";
		}
		// Recomputed every frame so the teleport below keeps the player at the same offset from
		// the new area as from LDpreprod2.
		ppos_relative_to_ldpreprod2 = player.transform.position - ldpreprod2.transform.position;
		// The stage check makes this switch happen only once, on the first fall below the
		// toboggan.
		if (player.transform.position.y < ldpreprod2.transform.FindChild("toboggan_preprod").position.y && lvl_part == "lab_no_lighthouse") {
			array_floor[1,1].GetComponent<BoxCollider>().isTrigger = true;
			array_floor[3,3].SetActive(true);
			if (jumpr != null) {Destroy(jumpr);}
			ldpreprod.SetActive(true);
			player.transform.position = ldpreprod.transform.position + ppos_relative_to_ldpreprod2;
			ldpreprod2.SetActive(false);
			if (lvl_part == "lab_no_lighthouse") {lvl_part = "conveyor_room";}
			Debug.Log("lvl part : " + lvl_part);
		}
		if (lvl_part == "lab_solve") {
			foreach (GameObject go in balloons) {	// At every frame, balloon s' color is checked depending on the position of the lighthouse.
				go.GetComponent<light_mark_s>().check_lighthouse_rotation();	
			}
		}
		if (lvl_part == "conveyor_room") {
			// During the conveyor stage, floor [1,1] follows the lift's height; G puts the player
			// 5 units above it.
			array_floor[1,1].transform.position = new Vector3(array_floor[1,1].transform.position.x,ldpreprod.transform.FindChild("lift").position.y,array_floor[1,1].transform.position.z);
			if (Input.GetKeyUp(KeyCode.G)) {
				player.transform.position = array_floor [1, 1].transform.position + Vector3.up * 5;
			}
		}
		// Jumpers can be spawned with Space only in the first stage.
		if (lvl_part == "lab_no_lighthouse" && Input.GetKeyUp(KeyCode.Space)) {
			spawn_jumper();
		}
	}
}
