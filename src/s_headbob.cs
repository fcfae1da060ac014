using UnityEngine;

/// <summary>
/// Only holds the curve; no behaviour of its own here.
/// </summary>
public class s_headbob : MonoBehaviour {

	public AnimationCurve zrot_offset; // Headbob effect of the avatar's device.

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
