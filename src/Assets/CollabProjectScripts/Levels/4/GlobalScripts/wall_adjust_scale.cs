/*
 * Stretches this wall each frame to span the gap between two reference walls. Start records x
 * scale per unit of distance and the y to x ratio. adjust rescales from the current distance and
 * recentres the wall. Example: distance 8 and x scale 4 give 0.5, so a distance of 10 gives x
 * scale 5, and a y to x ratio of 2 then gives y scale 10.
 */
using UnityEngine;

public class wall_adjust_scale : MonoBehaviour {
    public GameObject one_ref_wall;
    public GameObject another_ref_wall;
    private float dist_btw_walls;
    private float ratio_dist_to_scalex;
    private float ratio_scalex_to_y; // to preserve propotions of wall so that we don't have to touch the transform component anymore.
    void Start () {
        dist_btw_walls = Vector3.Distance(one_ref_wall.transform.position,another_ref_wall.transform.position);
        ratio_dist_to_scalex = transform.localScale.x / dist_btw_walls;
        ratio_scalex_to_y = transform.localScale.y / transform.localScale.x;
    }
    
    public void adjust() {
      dist_btw_walls = Vector3.Distance(one_ref_wall.transform.position,another_ref_wall.transform.position);
      Debug.Log("dist : "+dist_btw_walls);
      transform.localScale = new Vector3(dist_btw_walls*ratio_dist_to_scalex,transform.localScale.y,transform.localScale.z);
      // y is set from the new x so the wall keeps the proportions recorded at Start.
      transform.localScale = new Vector3(transform.localScale.x,transform.localScale.x*ratio_scalex_to_y,transform.localScale.z);

      // Only a yaw of exactly 0 counts as running along x; any other yaw is centred along z. The
      // centre is the lower reference coordinate plus half the full 3D distance, so refs at x=2
      // and x=10 give x=6. This equals the midpoint only when the refs are aligned on that axis.
      if (transform.rotation.eulerAngles.y == 0) { //also ajusts position
        if (another_ref_wall.transform.position.x < one_ref_wall.transform.position.x) {
          transform.position = new Vector3((another_ref_wall.transform.position.x+dist_btw_walls/2),transform.position.y,transform.position.z);
        }
        else {
          transform.position = new Vector3((one_ref_wall.transform.position.x+dist_btw_walls/2),transform.position.y,transform.position.z);
        }
      }
      else {
        if (another_ref_wall.transform.position.z < one_ref_wall.transform.position.z) {
          transform.position = new Vector3(transform.position.x,transform.position.y,(another_ref_wall.transform.position.z+dist_btw_walls/2));
        }
        else {
          transform.position = new Vector3(transform.position.x,transform.position.y,(one_ref_wall.transform.position.z+dist_btw_walls/2));
        }
      }
    }
    
    // Update is called once per frame
    void Update () {
    adjust();
    }
}
