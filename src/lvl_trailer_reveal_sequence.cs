/*
 * Labyrinth variant that opens every wall at start and caches all objects tagged point_lights.
 * Pressing B destroys those lights and moves lonely_light to x 35, z 25 at its current height.
 * Pressing N hides floor [3,2].
 */
using UnityEngine;

public class lvl_trailer_reveal_sequence : Labyrinthe {

	private GameObject[] point_lights;
	public Light lonely_light;

	// Use this for initialization
	public override void Start () {
		base.Start();
		open_all(array_wall_h);
		open_all(array_wall_v);
		point_lights = GameObject.FindGameObjectsWithTag("point_lights");
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		if (Input.GetKeyUp(KeyCode.B)) {
			foreach (GameObject point_light in point_lights) {
				Destroy(point_light);
			}
			lonely_light.transform.position = new Vector3(35,lonely_light.transform.position.y,25);
		}
		if (Input.GetKeyUp(KeyCode.N)) {
			array_floor[3,2].SetActive(false);
		}
	}
}
