using UnityEngine;

public class tuto2_tobogan_trig : MonoBehaviour {
    public Material maplvl1;
    // Use this for initialization
    void Start () {
    }
    
    void OnTriggerEnter(Collider col){
        // There is no tag check, so any collider entering gets its map material swapped.
        col.transform.FindChild ("hand_origin/FBX_main/version003").gameObject.renderer.material = maplvl1;
    }
    
    // Update is called once per frame
    void Update () {
    }
}
