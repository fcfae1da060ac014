using UnityEngine;

public class hand_behavior : MonoBehaviour {

	float rot_x, rot_y;
	// Use this for initialization
	void Start () {	// Keep the hand local axis aligned with the camera ones.
	}
	
	// Update is called once per frame
	void Update () {
		rot_x = Camera.main.transform.rotation.eulerAngles.x;
		// Keeps this object's x and y angles and sets its z roll to the camera's negated pitch.
		transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x,transform.rotation.eulerAngles.y,-rot_x));
	}
}
