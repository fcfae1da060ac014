/*
 * Jumps this wall to a random z while the player faces away from it. This happens only when the
 * wall is more than p_dist_min_to_move from the player on z. When the wall is on the +z side and
 * the player's yaw is strictly between 138 and 222, it goes to player z + 3 + random*max. When the
 * wall is on the -z side and the yaw is within 42 of 0, it goes to min + random*max.
 */
using UnityEngine;

public class wall_h : MonoBehaviour {
    public float min;
    public float max;
    public float p_dist_min_to_move;
    private float rot_y_p;
    private float pos_p;
    private float pos_w;
    private float init_pos_w;

    void Start () {
      init_pos_w = transform.position.x;
    }
    
    void Update () {
    // The player is looked up by tag on every frame instead of being kept from Start.
    rot_y_p = GameObject.FindWithTag("Player").transform.rotation.eulerAngles.y;
    pos_p = GameObject.FindWithTag("Player").transform.position.z;
    pos_w = transform.position.z;
    
//TOO FAR FROM PLAYER
    if (Mathf.Abs(pos_w-pos_p) > p_dist_min_to_move) {
        if (pos_w-pos_p > 0) { //WE ARE BEHIND PLAYER
                if (rot_y_p > (180-42) && rot_y_p< (180+42)) {
                  transform.position = new Vector3(transform.position.x,transform.position.y,pos_p+3+Random.value*max);
                  // Clamps to [min, max]; with max 20, player z 5 and random 0.9, the target 26
                  // becomes 20.
                  if (transform.position.z < min) {
                    transform.position = new Vector3(transform.position.x,transform.position.y,min);
                  }
                  if (transform.position.z > max) {
                    transform.position = new Vector3(transform.position.x,transform.position.y,max);
                  }
                }
        }
        else if (((rot_y_p > (360-42))&&(rot_y_p < 360)) || ((rot_y_p >= 0)&&(rot_y_p < 42))) { // player is ahead
                transform.position = new Vector3(transform.position.x,transform.position.y,min+Random.value*max);
                if (transform.position.z < min) {
                  transform.position = new Vector3(transform.position.x,transform.position.y,min);
                }
                if (transform.position.z > max) {
                  transform.position = new Vector3(transform.position.x,transform.position.y,max);
                }
        }
    }
	}
}
