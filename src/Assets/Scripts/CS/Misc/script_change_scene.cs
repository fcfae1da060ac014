using UnityEngine;

public class script_change_scene : MonoBehaviour {

	public int SceneToLoad;
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Any collider is logged, but only the Player tag loads SceneToLoad.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		Debug.Log("ok anything");
		if (col.gameObject.tag == "Player") {
			Debug.Log("ok player");
			Application.LoadLevel(SceneToLoad);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
