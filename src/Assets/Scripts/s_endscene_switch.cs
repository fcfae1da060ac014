/*
 * Loads scene number switch_to_scene once the attached animation stops playing.
 */
using UnityEngine;

public class s_endscene_switch : MonoBehaviour {

	public int switch_to_scene = 0;

	void Start () {
	
	}

	void Update () {
		if (!animation.isPlaying) {
			Application.LoadLevel(switch_to_scene);
		}
	}
}
