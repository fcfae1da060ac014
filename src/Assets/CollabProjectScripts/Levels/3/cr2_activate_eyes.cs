using UnityEngine;

public class cr2_activate_eyes : MonoBehaviour {
    public GameObject[] switches;

    // Use this for initialization
    void Start () {
	}
	
    void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			foreach(GameObject s in switches){
			    s.GetComponent<vswitch_s>().enabled = true;
			}
	        // Deactivating itself makes this a one-shot trigger, so the switches are enabled once.
	        gameObject.SetActive(false); 
		}
    }
    
    // Update is called once per frame
    void Update () {
    }

}
