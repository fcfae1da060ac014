/*
 * When the player enters, plays their "av_fadeout" animation. Update then loads scene 5 on the
 * first frame that animation is no longer playing.
 */
using UnityEngine;

public class cr2_trig_animfadeout : MonoBehaviour {
	
	private bool has_triggered = false;
	private GameObject avatar;

    // Use this for initialization
    void Start () {
    }
    
    void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			col.gameObject.animation.Play("av_fadeout");
		    avatar = col.gameObject;
		    has_triggered = true;
		}
    }

    void Update () {
		if (has_triggered) {
		    if (!avatar.animation.isPlaying) {
				Application.LoadLevel(5);
			}
		}
    }

}
