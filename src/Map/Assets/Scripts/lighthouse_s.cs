/*
 * Spins this object about its vertical axis every frame and watches whether the beam of its
 * "oeil001" eye, taken as the eye's right axis, stays aimed at the main camera. Aim is only timed
 * while the eye is on screen and a ray from the eye to the camera reaches it unblocked. Once the
 * aim has lasted time_before_blind seconds, it plays the blind particle effects, calls the
 * labyrinth's tp_player if one was found, and can move the player to spot.
 */
using UnityEngine;

public class lighthouse_s : MonoBehaviour {

	public float RotationSpeed;

	public float time_before_blind;
	/// <summary>
	/// Seconds of continuous aim so far; set back to zero when the aim is lost or once the blinding
	/// fires.
	/// </summary>
	float elapsed;

	/// <summary>
	/// Limit in degrees on the angle between the beam and the eye-to-camera direction.
	/// </summary>
	public int BlindIfAngleIsLessThan;

	public Labyrinthe labyrinthe;

	public bool tp_to_spot;
	public GameObject spot;
	GameObject player;


	void Start () {
		player=GameObject.Find("avatar");

		// If no "_game" object exists, labyrinthe keeps whatever was assigned in the inspector.
		if(GameObject.Find("_game")!=null)
		{
			labyrinthe= GameObject.Find("_game").GetComponent<Labyrinthe>();
			Debug.Log("lighthouse has a labyrinth");
		}
		else
		{
			Debug.Log("LIGHTOSHUYE NO LAB11111");
		}
	}
	
	void Update () 
	{
		Transform eye =transform.GetChild(0).FindChild("oeil001");

		transform.Rotate(new Vector3(0,RotationSpeed*Time.deltaTime,0));

		RaycastHit hit;
		Vector3 cam= GameObject.FindWithTag("MainCamera").transform.position;

		Ray ray = new Ray(eye.position, eye.right*100);

		Ray rayhit = new Ray(eye.position, (cam-eye.position));

		Debug.DrawRay(eye.position, eye.right*100);

		if(eye.renderer.isVisible)
		{
			Vector3 sPoint = Camera.main.WorldToScreenPoint(eye.position);
			
			float viewportPointX = sPoint.x/Screen.width;
			float viewportPointY= sPoint.y/Screen.height;

			// The eye counts as in view only inside the central 90% of the screen on both axes
			// (0.05 to 0.95) and in front of the camera (z > 0).
			if(viewportPointX>0.05 && viewportPointX< 0.95 && sPoint.z>0 && viewportPointY>0.05 && viewportPointY<0.95  && sPoint.z>0)
			{
				// The cast stops at the camera distance, so a hit means something lies between eye
				// and camera; no timing happens in this branch and elapsed is left as it was.
				if(Physics.Raycast(rayhit, out hit, Vector3.Distance(eye.position, cam)))
				{
					if(Mathf.Abs(hit.distance-Vector3.Distance(eye.position, cam))>.35)
					{			
				 		Debug.DrawRay(eye.position, hit.point-eye.position, Color.red);
					}

				}
				else
				{
					Debug.DrawRay(eye.position, hit.point-eye.position, Color.green);
					// While the blind effect is already playing, this goes to the else branch, so
					// elapsed stays at zero until playback ends.
					if(Vector3.Angle(ray.direction, rayhit.direction)<BlindIfAngleIsLessThan && !Camera.main.transform.FindChild("particle_blind_avatar").particleSystem.isPlaying)
					{
						// With time_before_blind at 2 and 60 frames per second, about 120 unbroken
						// frames of aim are needed.
						if(elapsed<time_before_blind)
						{
							elapsed+=Time.deltaTime;
						}
						else{
							elapsed=0;
							Camera.main.transform.FindChild("particle_blind_avatar").particleSystem.Play();
							GameObject.Find("fpcamera").transform.FindChild("particle_blind_avatar").particleSystem.Play();

							if(labyrinthe!=null)
							{
								labyrinthe.tp_player();
							}

							if(tp_to_spot)
							{
								player.transform.position=spot.transform.position;
								// Adds a random yaw between 0 and 350 degrees after the move.
								player.transform.eulerAngles+= new Vector3(0, Random.value*350, 0);
				
							}
						}
					}
					else
					{
						elapsed=0;
					}

				}
			}
		}
	}
}
