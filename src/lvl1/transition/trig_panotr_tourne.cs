using UnityEngine;

public class trig_panotr_tourne : MonoBehaviour {

	public GameObject tmap;
	public GameObject ptr;
	public GameObject nextmazedoor;
	bool has_triggered;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Fires once, and only after tmap has been used. Earlier entries do not use it up.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (has_triggered)
			return;
		if (col.gameObject.tag == "Player"
		    && tmap.GetComponent<s_takemap>().has_been_used == true) {
			ptr.animation.Play();
			nextmazedoor.animation.Play();
			has_triggered = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
