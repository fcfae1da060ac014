/*
 * Reports which map id this floor tile stands for, based on the rounded yaw of its grandparent
 * quarter. While the player stays in the trigger, the id goes to s_mapstate, which Reveal reads,
 * and to jumpr_s.p_id. While the jumpr stays in it, the id goes to jumpr_id.
 */
using UnityEngine;

public class lvl2floor_s : MonoBehaviour {
    public int id_0;
    public int id_90;
    public int id_180;
    public int id_270;
    private int id;
    jumpr_s jpr_s;//there can be no jumpr (in lvl1 apartment mode)
    

    private s_mapstate pstate;
    
    void Start () {
        if (GameObject.Find("jumpr") != null) {
            jpr_s = GameObject.Find("jumpr").GetComponent<jumpr_s>();
        }
        pstate = GameObject.FindGameObjectWithTag("Player").GetComponent<s_mapstate>();
    }
    
    public void get_id() {

        // Rounding absorbs float drift; 269.9997 becomes 270, and 359.9996 becomes 360 and then 0.
        // Any angle that is not a multiple of 90 leaves id at its last value, which starts at 0.
        int rot = Mathf.RoundToInt(transform.parent.parent.eulerAngles.y) % 360; 
        if (rot == 0) {
            id = id_0;
        }
        if (rot == 90) {
            id = id_90;
        }
        if (rot == 180) {
            id = id_180;
        }
        if (rot == 270) {
            id = id_270;
        }
        
        // Only used to log an angle outside the four expected quarter positions.
        switch (rot)
        {
            case 0:
                break;
            case 90:
                break;
            case 180:
                break;
            case 270:
                break;
            default:
                Debug.Log("CEST LA MERDE : rot == "+rot);
                break;
        }
    }
    
	void OnTriggerStay(Collider col) {
            get_id();
            // When no object named jumpr exists at Start, only pstate is updated.
            if (jpr_s) {
                if (col.gameObject.tag == "Player") {
                    jpr_s.p_id = id;
                }
                if (col.gameObject.tag == "jumpr") {
                    jpr_s.jumpr_id = id;
                }
            }
            if (col.gameObject.tag == "Player") {
                    pstate.id = id;
            }
	}
    
    // Update is called once per frame
    void Update () {
    }
}
