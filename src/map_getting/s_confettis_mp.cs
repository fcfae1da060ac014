using UnityEngine;

public class s_confettis_mp : MonoBehaviour {

	public ParticleSystem[] particles;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Starts each listed system that is not already playing. An empty array does nothing.
	/// </summary>
	public void launch_particles() {
		foreach (ParticleSystem i in particles) {
			if (!i.isPlaying)
				i.Play();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
