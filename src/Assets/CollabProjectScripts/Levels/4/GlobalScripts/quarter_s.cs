/*
 * Turns this quarter about y once the player has left it, on the first frame no child renderer is
 * visible, and then repositions every prop through prop_s.adjust. Entering again cancels a pending
 * turn. test_shuffle forces an immediate turn even when the quarter is visible.
 */
using UnityEngine;

public class quarter_s : MonoBehaviour {
  public bool needs_shuffle_asap = false;
  public bool test_shuffle = false;
  public GameObject props;
    // Use this for initialization
    void Start () {
        // Replaces any value set in the inspector with the sibling named props_container; every
        // child of it needs a prop_s.
        props = transform.parent.FindChild("props_container").gameObject;
    }
    
    void OnTriggerEnter(Collider col){
      if (col.gameObject.tag == "Player") {
        needs_shuffle_asap = false;
      }
    }
    void OnTriggerExit(Collider col){
      if (col.gameObject.tag == "Player") {
        needs_shuffle_asap = true;
      }
    }

    private void try_to_shuffle() {
      for (int i=0;i<transform.GetChildCount();i++) {
        if ((transform.GetChild(i).renderer != null) && (transform.GetChild(i).renderer.isVisible)){
          return;
        } 
      }
      // (int)(1+Random.value*2) is 1 or 2, or 3 only when Random.value is exactly 1. The quarter
      // therefore always turns by 90 or 180 degrees, and rarely by 270.
      transform.eulerAngles += new Vector3(0,90*(int)(1+Random.value*2),0); 
      needs_shuffle_asap = false;
      adjust_props();
    }
    
    private void adjust_props() {
        for (int i=0; i < props.transform.GetChildCount(); i++) {
            // Rounding and % 360 give the 0, 90, 180 or 270 that prop_s.adjust matches.
            props.transform.GetChild(i).GetComponent<prop_s>().adjust(Mathf.RoundToInt(transform.eulerAngles.y) % 360);
        }
    }
    
    // Update is called once per frame
    void Update () {
      if (needs_shuffle_asap) {
              try_to_shuffle();
      }
      if (test_shuffle) {
        transform.eulerAngles += new Vector3(0,90*(int)(1+Random.value*2),0); 
        test_shuffle = false;
        adjust_props();
      }
    }
}
