using UnityEngine;

//FIND BARRIER FOR TUNNEL
public class wall_t_s : MonoBehaviour {
  private GameObject porte;
  public bool open;
	// Use this for initialization
	void Start () {
	  porte = GameObject.Find("porte");	
	}
	
	// Update is called once per frame
	void Update () {
      // Keeps porte's active state matching open every frame, and toggles only when they differ.
      if (open) {
        if (porte.activeInHierarchy) {
          porte.SetActive(false);
        }
      }
      else {
        if (!porte.activeInHierarchy) {
          porte.SetActive(true);
        }
      }
	}
}
