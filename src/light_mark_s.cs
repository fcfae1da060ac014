using UnityEngine;

public class light_mark_s : MonoBehaviour {

	public GameObject lighthouse; // Lighthouse that changes the colors.
	private Color ballon_color;
	public Color color_when_lit; // Color to switch to when lighthouse is in right position.
	public Color initial_color; // Initial color of the skin.
	public float bound_1; // Bounds of the rotation to check (in degrees [0, ~))
	public float bound_2;

	// Use this for initialization
	void Start () {
		transform.FindChild("ballon").renderer.material.color = initial_color;
	}
	public void check_lighthouse_rotation() { // Called by the labyrinth at every frame.
		float rot = lighthouse.transform.rotation.eulerAngles.y;
		// When bound_1 > bound_2 the lit range wraps through 0 degrees, e.g. bounds 300 and 60
		// light 300..360 and 0..60.
		if (bound_1 < bound_2) {
			// Bounds are exclusive, so a rotation exactly on a bound counts as unlit.
			if (rot > bound_1 && rot < bound_2) {
				if (ballon_color != color_when_lit) {ballon_color = color_when_lit;}
			}
			else {
				if (ballon_color != initial_color ) {ballon_color = initial_color;}
			}
		}
		else {
			if (rot > bound_1 || rot < bound_2) {
				if (ballon_color != color_when_lit) {ballon_color = color_when_lit;}
			}
			else {
				if (ballon_color != initial_color ) {ballon_color = initial_color;}
			}
		}	
		// The colour is written on every call, even when it did not change.
		transform.FindChild("ballon").renderer.material.color = ballon_color;
	}
	void Update () {
	
	}
}
