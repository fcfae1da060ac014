using UnityEngine;

public class s_stopbeingslow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Raises the player's speed limits, then deactivates this trigger so it fires only once.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.GetComponent<CharacterMotor>().movement.maxForwardSpeed = 8f;
			col.gameObject.GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = 6f;
			col.gameObject.GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = 6f;
			this.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
