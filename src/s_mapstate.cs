using UnityEngine;

public class s_mapstate : MonoBehaviour {

	//Script applied to the avatar. Checks if it's holding its mmap.
	public bool has_map = true;
	public int id;
	public bool dead;
	public GameObject fdinout;
	private GameObject device;
	private GameObject screen;
	// Use this for initialization
	void Start () {
		Screen.showCursor = false;
		device = GameObject.Find("main(vraimodel)");
		screen = GameObject.Find("version003");
	}
	
	// Update is called once per frame
	void Update () {
		// fdinout is shown while any avatar animation plays and hidden otherwise.
		if (animation.isPlaying && !fdinout.activeInHierarchy) {fdinout.SetActive(true);}
		if (!animation.isPlaying && fdinout.activeInHierarchy) {fdinout.SetActive(false);}
		if (has_map) {
			if (!screen.activeInHierarchy) {screen.SetActive(true);}
			if (!device.activeInHierarchy) {device.SetActive(true);}
		}
		if (!has_map) {
			if (screen.activeInHierarchy) {screen.SetActive(false);}
			if (device.activeInHierarchy) {device.SetActive(false);}
		}
		// Runs after the hide check, so death keeps fdinout visible in the same frame.
		if (dead && !fdinout.activeInHierarchy) {fdinout.SetActive(true);}
	}
}
