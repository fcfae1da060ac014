using UnityEngine;

public class lvl1_props_s : MonoBehaviour {
	public Vector3 pos_1; // Positions to adopt if the prop is not on screen.
	public Vector3 pos_2;
	public Vector3 pos_3;
	public Vector3 pos_4;
	public Vector3 rot_1; // Rotation for every position.
	public Vector3 rot_2;
	public Vector3 rot_3;
	public Vector3 rot_4;

	public bool needs_shuffle_asap;
	public bool change_rotation = true; // If it needs to change rotation, else it only changes the position.
	public bool test_shuffle = false;
	public bool shuffleisalwayssafe;
	public GameObject props;
	private int nb_of_tries = 0;

	void Start () {
	
	}

	/// <summary>
	/// Entering cancels a pending shuffle, so it happens only after the player leaves.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			needs_shuffle_asap = false;
		}
	}
	
	void OnTriggerExit(Collider col) {
		if (col.gameObject.tag == "Player") {
			needs_shuffle_asap = true;
		}
	}

	void try_to_shuffle() {	// Check if it's visible. Do nothing if it is. If not, calls the right fonction. 
		// Any visible child renderer defers the shuffle; the flag stays set, so the check repeats
		// next frame.
		for (int i = 0 ; i < gameObject.transform.GetChildCount() ; i++) {
			Transform child_trans = gameObject.transform.GetChild(i);
			if (child_trans.renderer != null && child_trans.renderer.isVisible) {
				return;
			}
		}
		// Reset so adjust gets its full retry budget.
		nb_of_tries = 0;
		adjust((int)(1 + Random.value * 4));	// Chooses 1 of the 4 positions to adopt.
		// When set, a second unchecked pick overrides whatever adjust chose.
		if (shuffleisalwayssafe) {shuffle_anyway((int)(1 + Random.value * 4));}
		// Cleared even when adjust found no hidden spot, so no further attempt is made until the
		// player leaves again.
		needs_shuffle_asap = false;
	}

	public void adjust(int nb) { // Checks if the position adopted can't be seen. If it can, it tries the next one, up to 5 times.
		if (nb == 1) {
			// A screen-space z below -1 means the point is behind the camera, so moving there
			// cannot be seen.
			if (Camera.main.WorldToScreenPoint(pos_1).z < -1) {
				transform.localPosition = pos_1;
				if (change_rotation) {transform.eulerAngles = rot_1;}
			}
			else if (nb_of_tries < 5) {
				nb_of_tries ++;
				// Up to six checks in total, cycling 1, 2, 3, 4, 1; if all fail the prop does not
				// move.
				adjust(2);
			}
		} 
		if (nb == 2) {
			if (Camera.main.WorldToScreenPoint(pos_2).z < -1) {
				transform.localPosition = pos_2;
				if (change_rotation) {transform.eulerAngles = rot_2;}
			}
			else if (nb_of_tries < 5) {
				nb_of_tries ++;
				adjust(3);
			}
		} 
		if (nb == 3) {
			if (Camera.main.WorldToScreenPoint(pos_3).z < -1) {
				transform.localPosition = pos_3;
				if (change_rotation) {transform.eulerAngles = rot_3;}
			}
			else if (nb_of_tries < 5) {
				nb_of_tries ++;
				adjust(4);
			}
		} 
		if (nb == 4) {
			if (Camera.main.WorldToScreenPoint(pos_4).z < -1) {
				transform.localPosition = pos_4;
				if (change_rotation) {transform.eulerAngles = rot_4;}

			}
			else if (nb_of_tries < 5) {
				nb_of_tries ++;
				adjust(1);
			}
		} 
	}

	public void shuffle_anyway(int nb) { // Doesn't check if the new position is on cam, simply adopts it.
		if (nb == 1) {
			transform.localPosition = pos_1;
			if (change_rotation) {transform.eulerAngles = rot_1;}
		} 
		if (nb == 2) {
			transform.localPosition = pos_2;
			if (change_rotation) {transform.eulerAngles = rot_2;}
		} 
		if (nb == 3) {
			transform.localPosition = pos_3;
			if (change_rotation) {transform.eulerAngles = rot_3;}
		} 
		if (nb == 4) {
			transform.localPosition = pos_4;
			if (change_rotation) {transform.eulerAngles = rot_4;}
		} 
	}

	void Update () {
		if (needs_shuffle_asap) {
			try_to_shuffle();
		}
		if (test_shuffle) {
			// One-shot inspector toggle, cleared after a single unchecked shuffle.
			nb_of_tries = 0;
			shuffle_anyway((int)(1 + Random.value * 4));
			test_shuffle = false;
		}
	}
}
