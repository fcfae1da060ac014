using UnityEngine;

public class cr2_switch_music : MonoBehaviour {
  public AudioSource loop1;
  public AudioSource loop2;
  // Use this for initialization
  void Start () {
  }
  
  void OnTriggerEnter(Collider col){
	// Entries are ignored while loop2 is playing, so the switch doesn't restart it.
	if (loop2.isPlaying) { return; }
	if(col.gameObject.tag == "Player"){
	  loop1.Stop();
      loop2.Play();
	}
  }
  
  // Update is called once per frame
  void Update () {
  }
}
