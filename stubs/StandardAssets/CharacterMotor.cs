// Stand-in for the Standard Assets CharacterMotor script: not its code. It walks its transform by the
// "Vertical" and "Horizontal" input at the movement's speeds, and carries it along a velocity given by
// SetVelocity, pulled down by gravity, until it is back at the height it had then.
using UnityEngine;

public class CharacterMotorMovement {
	public float maxForwardSpeed = 3;
	public float maxBackwardsSpeed = 3;
	public float maxSidewaysSpeed = 3;
}

public class CharacterMotor : MonoBehaviour {

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public float gravity = 10;
	Vector3 velocity;
	float ground_height;
	bool in_air;

	public void SetVelocity (Vector3 v) {
		velocity = v;
		ground_height = transform.position.y;
		in_air = true;
	}

	void Update () {
		float v = Input.GetAxis("Vertical");
		float h = Input.GetAxis("Horizontal");
		transform.position += transform.forward * v * (v > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed) * Time.deltaTime;
		transform.position += transform.right * h * movement.maxSidewaysSpeed * Time.deltaTime;
		if (in_air) {
			transform.position += velocity * Time.deltaTime;
			velocity -= Vector3.up * gravity * Time.deltaTime;
			if (transform.position.y <= ground_height && velocity.y < 0) {
				transform.position = new Vector3(transform.position.x, ground_height, transform.position.z);
				in_air = false;
			}
		}
	}
}
