using UnityEngine;

public class tuto2_trig_av_fall : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }
    
    void OnTriggerEnter(Collider col){
      // Any collider entering, not only the player, loads scene 2.
      Application.LoadLevel(2);
    }
    
    // Update is called once per frame
    void Update () {
    }
}
