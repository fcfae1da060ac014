/*
 * Opens or closes a wardrobe when Space is released, by playing its "Take 001" clip forward or
 * backward, with a sound at its first child. A speed of 0 means at rest; Update clamps the time at
 * both ends and stops the clip there.
 */
using UnityEngine;

public class armoire_s : MonoBehaviour {

	private bool needs_to_close;
	private bool needs_to_open;

	public AudioClip sound_open;
	public AudioClip sound_close;
	
	void Start () {
		animation.wrapMode = WrapMode.PingPong;
		animation.Play("Take 001");
		open_or_close();
		// Speed is zeroed after open_or_close, so the clip starts paused even though that call's
		// sound still plays.
		animation["Take 001"].speed = 0;
	}

	void open_or_close() {
		// Ignored while moving. A rest time below the clip length counts as closed, so it opens;
		// otherwise it plays backward to close.
		if (animation["Take 001"].speed == 0f) {
			if (animation["Take 001"].time < animation["Take 001"].clip.length) {
				animation["Take 001"].speed = 1;
				AudioSource.PlayClipAtPoint(sound_open,
				                            transform.GetChild(0).position);
			}
			else {
				animation["Take 001"].speed = -1;
				AudioSource.PlayClipAtPoint(sound_close,
				                            transform.GetChild(0).position);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (animation["Take 001"].time > animation["Take 001"].clip.length)
			animation["Take 001"].speed = 0;
		if (animation["Take 001"].time < 0) {
			animation["Take 001"].speed = 0;
			animation["Take 001"].time = 0;
		}
		if (Input.GetKeyUp(KeyCode.Space))
			open_or_close();
	}
}
