/*
 * One-shot trigger: when the player enters, it activates the first list, deactivates the second,
 * then deactivates itself so it cannot fire again. Because deactivation runs second, an object in
 * both lists ends up inactive.
 */
using UnityEngine;

public class script_set_active : MonoBehaviour {
    public GameObject[] things_to_activate;
    public GameObject[] things_to_deactivate;
    
    // Use this for initialization
    void Start () {
    }

    void OnTriggerEnter(Collider col){
        if (col.gameObject.tag == "Player"){
            if (things_to_activate.Length!=0) {
                foreach (GameObject thing in things_to_activate) {
                  thing.SetActive(true);
                }
            }
            if (things_to_deactivate.Length!=0) {
                foreach (GameObject thing in things_to_deactivate) {
                  thing.SetActive(false);
                }
            }
            gameObject.SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update () {
    }
}
