/*
 * Each frame moves this object to one of two fixed poses. When the player is above py_lim, it goes
 * to (-5.61, 9.6, -25.99) at a yaw of 90. Otherwise it goes to (0, -0.13, -20.5) at a yaw of 180,
 * mirrored on x by the -1 scale.
 */
using UnityEngine;

public class L_room_s : MonoBehaviour {
	private GameObject player;
	public float py_lim;

    void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
    void Update () {
		if (player.transform.position.y > py_lim) {
		  transform.position = new Vector3(-5.61f, 9.6f, -25.99f);
		  transform.rotation = Quaternion.Euler(new Vector3(0f,90f,0f));
		  transform.localScale = new Vector3(1f,1f,1f);
		}
		
		else {
		  transform.position = new Vector3(0f,-0.13f,-20.5f);
		  transform.rotation = Quaternion.Euler(new Vector3(0f,180f,0f));
		  transform.localScale = new Vector3(-1,1,1);
		}
	}
}
