/*
 * Turns octogone_small by a random half turn once the player has come closer than rotate_treshold
 * and then moved back out. needs_to_rotate arms on approach and stays armed until a frame when
 * none of the children of the "shape" child is visible to any camera, so the turn is never seen on
 * screen.
 */
using UnityEngine;

public class Octagon_lab : MonoBehaviour {
    
    private GameObject oct_small;
    private GameObject oct_mid;
    private GameObject oct_big;
    private GameObject player;
    
    private bool needs_to_rotate = false;
    public float rotate_treshold;
    // Use this for initialization
    void Start () {
        oct_small = GameObject.Find("octogone_small");
        oct_mid = GameObject.Find("octogone");
        oct_big = GameObject.Find("octogone_big");
        player = GameObject.FindWithTag("Player");
        
    }
    
    // Update is called once per frame
    void Update () {
        float d = Vector3.Distance(player.transform.position,oct_small.transform.position);//get distance
        Vector3 screenpos = Camera.main.WorldToScreenPoint(oct_small.transform.position);//get screenpos
        Debug.Log("distance : "+d+", screenpos.z : "+screenpos.z);

        // At a distance exactly equal to rotate_treshold, the flag is neither armed nor used.
        if ((d < rotate_treshold) && (!needs_to_rotate)) {
            needs_to_rotate = true;
        } 

        if ((d > rotate_treshold) && (needs_to_rotate)) 
        {
            for (int i = 0; i<oct_small.transform.FindChild("shape").childCount; i++) {
              if (oct_small.transform.FindChild("shape").GetChild(i).renderer.isVisible) {
                  return;
              }
            }

		    // (int)(Random.value*2) is 0 or 1, or 2 when Random.value is exactly 1, giving 0, 180
		    // or 360 degrees. About half the time the yaw does not change.
		    oct_small.transform.rotation = Quaternion.Euler(oct_small.transform.rotation.eulerAngles + new Vector3(0,180*(int)(Random.value*2),0));
		    needs_to_rotate = false;
        }        
    }
}
