using UnityEngine;

public class s_respawn : MonoBehaviour {

	public bool countdown_started;
	public float time_before_respawn = 2f;
	public float elapsed;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter () {
	}
	/// <summary>
	/// Subclasses override this; here it does nothing.
	/// </summary>
	public virtual void respawn () {
	}

	// Update is called once per frame
	public virtual void Update () {
		// After time_before_respawn seconds, 2 by default, respawn runs once and the timer resets.
		if (countdown_started) {
			if (elapsed < time_before_respawn) {
				elapsed += Time.deltaTime;
			}
			else {
				respawn();
				countdown_started = false;
				elapsed = 0;
			}
		}
	}
}
