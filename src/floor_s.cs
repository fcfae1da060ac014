using UnityEngine;

/// <summary>
/// Only holds the grid indices; Start and Update do nothing.
/// </summary>
public class floor_s : MonoBehaviour {


	public int i; // Footprint coordinates. Most likely useless.
	public int j;

	void Start () {
	
	}

	void Update () {
	
	}
}
