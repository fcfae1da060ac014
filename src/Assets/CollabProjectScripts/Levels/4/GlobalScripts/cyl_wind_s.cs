using UnityEngine;

public class cyl_wind_s : MonoBehaviour {

    public steps_sounds step_s; // sound script source for steps on player

    void Start()
    {
        step_s = GameObject.FindGameObjectWithTag("Player").transform.FindChild("steps_source").GetComponent<steps_sounds>();
    }

    /// <summary>
    /// Volume is only updated while d_since_last_frame exceeds 0.14. Otherwise it keeps its last
    /// value.
    /// </summary>
    void FixedUpdate () {
        // when av stop running or use keyboard fast enough
        if(step_s.d_since_last_frame > 0.14){
            // SOUND OF WIND IS DEPENDANT ON AV SPEED
            if (Mathf.Abs(Input.GetAxis("Horizontal"))+Mathf.Abs(Input.GetAxis("Vertical")) < 1.0f)
            {
                // A summed input below 1 is used directly, e.g. 0.3 + 0.4 gives 0.7.
                audio.volume = Mathf.Abs(Input.GetAxis("Horizontal"))+Mathf.Abs(Input.GetAxis("Vertical")); // to eliminate jerky transitions
            } else {
                audio.volume = 1.0f;
            }
        }
    }
}
