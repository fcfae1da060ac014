using UnityEngine;

public class cr2_OPENFINALDOOR : MonoBehaviour {
    
    public GameObject FINALDOOR;

    // Use this for initialization
    void Start () {
    }

    void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			// The door animation replays on every player entry.
			FINALDOOR.animation.Play();
		}
    }
    
    // Update is called once per frame
    void Update () {
    }

}
