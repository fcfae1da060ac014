/*
 * Flips this wall 180 degrees about z once the player has left its trigger, but only on a frame
 * when no child renderer is visible. Entering again cancels a pending flip, and two flips bring
 * the wall back to its first orientation. Children without a renderer do not block the flip.
 */
using UnityEngine;

public class grand_mur_s : MonoBehaviour {
  public bool needs_shuffle_asap = false;
    // Use this for initialization
    void Start () {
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
      transform.eulerAngles += new Vector3(0,0,180); 
      needs_shuffle_asap = false;
    }
    
    // Update is called once per frame
    void Update () {
    if (needs_shuffle_asap) {
            try_to_shuffle();
    }
    }
}
