/*
 * Stores one pose per quarter yaw for a prop. adjust(rot) applies the pose matching rot, which
 * quarter_s passes as its rounded yaw mod 360. The position is local to the parent, but the
 * rotation is set in world angles, and only when change_rotation is true. Any rot other than 0,
 * 90, 180 or 270 leaves the prop unchanged.
 */
using UnityEngine;

public class prop_s : MonoBehaviour {
    public Vector3 pos_0;
    public Vector3 pos_90;
    public Vector3 pos_180;
    public Vector3 pos_270;
    
    public Vector3 rot_0;
    public Vector3 rot_90;
    public Vector3 rot_180;
    public Vector3 rot_270;

    public bool change_rotation = true;

    void Start () {
    }
    
    public void adjust(int rot) {
        if (rot == 0) {
          transform.localPosition = pos_0;
          if (change_rotation) { transform.eulerAngles = rot_0; }
        }
        if (rot == 90) {
          transform.localPosition = pos_90;
          if (change_rotation) { transform.eulerAngles = rot_90; }
        }
        if (rot == 180) {
          transform.localPosition = pos_180;
          if (change_rotation) { transform.eulerAngles = rot_180; }
        }
        if (rot == 270) {
          transform.localPosition = pos_270;
          if (change_rotation) { transform.eulerAngles = rot_270; }
        }
    }
    
    
    void Update () {
    }
}
