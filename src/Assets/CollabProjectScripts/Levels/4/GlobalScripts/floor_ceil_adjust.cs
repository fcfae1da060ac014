/*
 * Keeps a floor or ceiling matched to ref_wall each frame. Start records this object's z scale
 * relative to the wall's x scale, and its height relative to half the wall's y scale. adjust
 * applies these ratios: for example, z scale 10 against wall x scale 5 gives 2, so a wall grown to
 * 6 gives 12. It also copies the wall's z position, and for ceilings scales the height.
 */
using UnityEngine;

public class floor_ceil_adjust : MonoBehaviour {
    public bool ceiling;
    public GameObject ref_wall;
    float ratio_scale;
    float ratio_height;
    
    void Start () {
        ratio_scale = transform.localScale.z / ref_wall.transform.localScale.x;
        ratio_height = transform.position.y / (ref_wall.transform.localScale.y/2);
    }
    
    public void adjust() {
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, ref_wall.transform.localScale.x * ratio_scale);//scale
        transform.position = new Vector3(transform.position.x, transform.position.y, ref_wall.transform.position.z);//pos
        if (ceiling) {
            transform.position = new Vector3(transform.position.x, ref_wall.transform.localScale.y/2 * ratio_height, transform.position.z); 
        }
    }
    
    void Update () {
        adjust();
    }
}
