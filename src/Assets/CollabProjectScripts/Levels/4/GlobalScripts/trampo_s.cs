using UnityEngine;

public class trampo_s : MonoBehaviour {
  public float bounce_velocity;

    // Use this for initialization
    void Start () {
    }
     
    void OnTriggerEnter(Collider col){
        if (col.tag == "Player") {
            // Sets the velocity straight up at bounce_velocity. The player must carry a
            // CharacterMotor.
            col.GetComponent<CharacterMotor>().SetVelocity(new Vector3(0,bounce_velocity,0));
        }
    }

    // Update is called once per frame
    void Update () {
    }
}
