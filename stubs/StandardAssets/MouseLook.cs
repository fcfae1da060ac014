// Stand-in for the Standard Assets MouseLook script: not its code. While enabled, it turns its
// transform by the mouse: "Mouse X" about y, "Mouse Y" about x.
using UnityEngine;

public class MouseLook : MonoBehaviour {

	void Update () {
		transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0));
	}
}
