/*
 * Any jumpr-tagged object staying in this trigger arms a flip. Update then turns the parent 180
 * degrees about z on the first frame none of the parent's child renderers is visible. Only the
 * flip itself clears the flag.
 */
using UnityEngine;

public class s_trig_jpr_grandmur : MonoBehaviour {
  public bool needs_JPRshuffle_asap = false;

  private void Start () {
  }
  
  private void OnTriggerStay(Collider col){
    if (col.gameObject.tag == "jumpr") {
      needs_JPRshuffle_asap = true;
    }
  }
  
  private void try_to_JPRshuffle() {
    for (int i=0;i<transform.parent.GetChildCount();i++) {
      if ((transform.parent.GetChild(i).renderer != null) && (transform.parent.GetChild(i).renderer.isVisible)){
        return;
      } 
    }
    Debug.Log("OPENED FOR JPR");
    transform.parent.eulerAngles += new Vector3(0,0,180); 
    needs_JPRshuffle_asap = false;
  }
  
  private void Update () {
    if (needs_JPRshuffle_asap) {
            try_to_JPRshuffle();
    }
  }
}
