/*
 * Patrols a loop of floor tiles taken from the Labyrinthe on the _game object. The first Update
 * with an empty path adds four fixed tiles; later frames move at speed on the XZ plane toward the
 * current tile, and within 0.5 units it advances, wrapping to the first tile after the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class lighthouse_move_s : MonoBehaviour {

	public Labyrinthe lab;
	public float speed;
	private int current_destination;
	public List<GameObject> path = new List<GameObject>();

	// Use this for initialization
	void Start () {
	if (GameObject.Find("_game") != null)
			lab = GameObject.Find("_game").GetComponent<Labyrinthe>();
	}
	
	// Update is called once per frame
	void Update () {
		if (path.Count > 0) {
			Vector3 pos;
			Vector3 moveVector;
			pos = new Vector3(transform.position.x, 0, transform.position.z);
			
			if (Vector3.Distance(pos, path[current_destination].transform.position) > 0.5f) {
				moveVector = path[current_destination].transform.position - pos;
				transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
			} else {
				if (current_destination < path.Count - 1)
					current_destination++;
				else
					current_destination = 0;
			}
		} else {
			path.Add(lab.array_floor[3, 1]);
			path.Add(lab.array_floor[1, 1]);
			path.Add(lab.array_floor[1, 3]);
			path.Add(lab.array_floor[3, 3]);
		}
	}
}
