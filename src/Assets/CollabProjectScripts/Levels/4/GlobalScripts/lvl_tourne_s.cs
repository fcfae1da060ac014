using UnityEngine;

public class lvl_tourne_s : MonoBehaviour {
  public float speed_x;
  public float speed_y;
  public float speed_z;
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
      Vector3 r = transform.rotation.eulerAngles;
      // Spins at speed degrees per second on each axis, scaled by deltaTime so it doesn't depend
      // on frame rate.
      transform.rotation = Quaternion.Euler(new Vector3(r.x+speed_x*Time.deltaTime,r.y+speed_y*Time.deltaTime,r.z+speed_z*Time.deltaTime));
    }
}
