using UnityEngine;

public class cr2_trig_checkpoint : MonoBehaviour {
  public GameObject trampo;
  public Vector3 there;
  private bool has_trigged = false;
    // Use this for initialization
    void Start () {
	}
    void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
        // Each player entry moves trampo to the local position set in the inspector.
        trampo.transform.localPosition = there;	
		}
    }
    // Update is called once per frame
    void Update () {
    }
}
