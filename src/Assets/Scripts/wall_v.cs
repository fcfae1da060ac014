/*
 * Each frame, moves this wall to a random X on the same side of the player it already sits on,
 * when it is farther than p_dist_min_to_move from the player and the player's yaw lies in that
 * side's window; the result is clamped to [min, max].
 */
using UnityEngine;

public class wall_v : MonoBehaviour {
	public float min = 0;
	public float max = 0;
	public float p_dist_min_to_move = 0f;
	private float rot_y_p = 0;
	private float pos_p = 0;
	private float pos_w = 0;
	private float init_pos_w = 0;
	void Start () {
		init_pos_w = transform.position.x;
	}
	
	void Update () {
				rot_y_p = GameObject.FindWithTag ("Player").transform.rotation.eulerAngles.y;
				pos_p = GameObject.FindWithTag ("Player").transform.position.x;
				pos_w = transform.position.x;

				//gererate a X-Axis in the range of min/max

				if (Mathf.Abs(pos_w - pos_p) > p_dist_min_to_move){
				if (pos_w - pos_p > 0 && rot_y_p > 230 && rot_y_p < 313){
						// Random.value runs from 0 to 1, so with pos_p 10 and max 20 the wall
						// lands between 13 and 33, and anything above 20 is clamped to 20.
						transform.position = new Vector3(pos_p + 3 + Random.value * max , transform.position.y, transform.position.z);
						if (transform.position.x < min){
							transform.position = new Vector3(min, transform.position.y, transform.position.z);}
						if (transform.position.x > max){
							transform.position = new Vector3(max, transform.position.y, transform.position.z);}
				}
				else if (pos_w - pos_p < 0 && rot_y_p > 47 && rot_y_p < 133){
					// With min 0 and pos_p 10 the wall lands between 0 and 7, at least three units
					// left of the player.
					transform.position = new Vector3(min + Random.value * (pos_p - 3 - min) , transform.position.y, transform.position.z);
						if (transform.position.x < min){
							transform.position = new Vector3(min, transform.position.y, transform.position.z);}
						if (transform.position.x > max){
							transform.position = new Vector3(max, transform.position.y, transform.position.z);}
				}}


		}
}
