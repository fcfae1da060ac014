/*
 * Drives a switch that turns to face the camera and glows while the player can see it, and can
 * raise a door while it is on. Each Update works out a level look direction, then
 * react_appropriately steps a string state machine (off, going_on, on, going_off) using
 * is_visible, which combines a screen-region test with eight corner raycasts. go_on and go_off
 * share one elapsed timer to blend the eyeball colour, the rotation and the light range.
 * take_care_of_door then moves the door according to the state, and take_care_of_sound reads the
 * door height to play sounds. The light's colour is copied from the eyeball last.
 */
using UnityEngine;

public class vswitch_s : MonoBehaviour {

	public string current_state="off";

	public Color start_color;
	public Color end_color;


	public float delay_on;
	public float delay_off;
	/// <summary>
	/// Shared by go_on and go_off; a reversal starts from whatever time the other phase left here.
	/// </summary>
	float elapsed;

	float door_initial_pos;

	GameObject vswitch;
	GameObject light;
	GameObject player;

	GameObject eyeball;

	public GameObject door;
	public float door_upto;
	public float door_speed; //vitesse ouverture porte
	public float door_down_speed;	//vitesse fermeture porte

	public AudioSource s_up;
	public AudioSource s_down;
	public AudioSource s_going_up;
	public AudioSource s_going_down;

	/// <summary>
	/// Each becomes true once its arrival sound has played and goes back to false when the door
	/// leaves that end, so the sound plays once per arrival.
	/// </summary>
	bool s_up_has_played;
	bool s_down_has_played;

	bool is_going_up;
	bool is_going_down;
	bool is_up;
	bool is_down;


	Quaternion initial_rot;
	Vector3 look_direction;




	void Start () 
	{
		elapsed=0;
		vswitch=transform.FindChild("switch").gameObject;

		// The eyeball is child 1 of the switch's child 1; the light is the switch's child 0.
		eyeball =vswitch.transform.GetChild(1).GetChild(1).gameObject;
		light = vswitch.transform.GetChild(0).gameObject;
		player=GameObject.FindGameObjectWithTag("Player");

		initial_rot=vswitch.transform.rotation;

		// With no door, door_initial_pos stays unset and Update skips both the door and sound
		// steps.
		if(door!=null)
		{
			door_initial_pos =door.transform.position.y;
		}

		vswitch.transform.GetChild(1).animation.Play();

		s_up_has_played=false;
		s_down_has_played=false;
		is_up=false;
		is_down=false;

		is_going_up=false;
		is_going_down=false;
	}
	
	void react_appropriately()
	{
		// Once in going_off, the switch keeps heading to off even if it becomes visible again;
		// when it is on and visible, nothing is called.
		if(is_visible())
		{
			if(current_state=="off" || current_state=="going_on")	go_on();
			if(current_state=="going_off") 	go_off();
		}
		else if(current_state!="off")
		{
			go_off();
		}
	}


	void go_on()
	{
		if(elapsed<delay_on)
		{
			elapsed+=Time.deltaTime;	
			eyeball.renderer.material.color =Color.Lerp(start_color, end_color, elapsed/delay_on);
			vswitch.transform.rotation = Quaternion.Lerp(initial_rot, Quaternion.LookRotation(look_direction), elapsed/delay_on);
			// The range rises from 2 to 7; halfway through delay_on it is 2 + 5 × 0.5 = 4.5.
			light.GetComponent<Light>().range =2 +5*(elapsed/delay_on);

			current_state="going_on";
		}
		else
		{
			eyeball.renderer.material.color=end_color;
			current_state="on";
			elapsed=0;	
			
								
		}
	}

	void go_off()
	{
		if(elapsed<delay_off)
		{
			elapsed+=Time.deltaTime;	
			eyeball.renderer.material.color =Color.Lerp(end_color, start_color , elapsed/delay_off);
			vswitch.transform.rotation = Quaternion.Lerp(Quaternion.LookRotation(look_direction), initial_rot, elapsed/delay_off);
			// The range falls from 7 back to 2 over delay_off.
			light.GetComponent<Light>().range =2 +5*((delay_off-elapsed)/delay_off);

			current_state="going_off";
		}
		else
		{
			eyeball.renderer.material.color = Color.Lerp(end_color, start_color , elapsed/delay_off);
			current_state="off";
			elapsed=0;	
			
								
		}
	}

	bool is_visible()
	{
		if(is_within_fov() && !is_hidden())
		{
			return true;
		}

		return false;
	}


	bool is_within_fov()
	{
		Vector3 sPoint = Camera.main.WorldToScreenPoint(vswitch.transform.position);
		
		float viewportPointX = sPoint.x/Screen.width;
		float viewportPointY= sPoint.y/Screen.height;

		// Same central-90% screen test as the lighthouse, plus the switch renderer being visible.
		if(vswitch.renderer.isVisible && viewportPointX>0.05 && viewportPointX< 0.95 && sPoint.z>0 && viewportPointY>0.05 && viewportPointY<0.95  && sPoint.z>0)
		{
			return true;
		}
		return false;
	}

	bool is_hidden()
	{
		RaycastHit hit;
		Vector3 cam= GameObject.FindWithTag("MainCamera").transform.position;

		BoxCollider coll = vswitch.GetComponent<BoxCollider>();

		// Counts corners whose ray from the camera hits something nearer than the corner itself;
		// the switch is hidden only when all eight are blocked.
		int num=0;

		if(Physics.Raycast(cam, coll.bounds.max-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, coll.bounds.max))
			{
				num++;
			}
		}

		if(Physics.Raycast(cam, new Vector3(coll.bounds.max.x, coll.bounds.max.y, coll.bounds.min.z)-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, new Vector3(coll.bounds.max.x, coll.bounds.max.y, coll.bounds.min.z)))
			{
				num++;
			}
		}


		if(Physics.Raycast(cam, coll.bounds.min-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, coll.bounds.min))
			{
				num++;
			}
		}

		if(Physics.Raycast(cam, new Vector3(coll.bounds.min.x, coll.bounds.max.y, coll.bounds.min.z)-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, new Vector3(coll.bounds.min.x, coll.bounds.max.y, coll.bounds.min.z)))
			{
				num++;
			}
		}

		
		if(Physics.Raycast(cam, new Vector3(coll.bounds.min.x, coll.bounds.max.y, coll.bounds.max.z)-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, new Vector3(coll.bounds.min.x, coll.bounds.max.y, coll.bounds.max.z)))
			{
				num++;
			}
		}

		if(Physics.Raycast(cam, new Vector3(coll.bounds.min.x, coll.bounds.min.y, coll.bounds.max.z)-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, new Vector3(coll.bounds.min.x, coll.bounds.min.y, coll.bounds.max.z)))
			{
				num++;
			}
		}

		if(Physics.Raycast(cam, new Vector3(coll.bounds.max.x, coll.bounds.min.y, coll.bounds.min.z)-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam, new Vector3(coll.bounds.max.x, coll.bounds.min.y, coll.bounds.min.z)))
			{
				num++;
			}
		}

		if(Physics.Raycast(cam, new Vector3(coll.bounds.max.x, coll.bounds.min.y, coll.bounds.max.z)-cam, out hit,1000))
		{			
			if(hit.distance< Vector3.Distance(cam,new Vector3(coll.bounds.max.x, coll.bounds.min.y, coll.bounds.max.z)))
			{
				num++;
			}
		}

		if(num==8)
		{
			return true;
		}

		return false;
	}

	void take_care_of_door()
	{
		

		if(current_state=="on")
		{
									
			// The door moves only in the on and off states; during going_on and going_off it holds
			// still and its flags keep their values.
			if(door.transform.position.y<(door_initial_pos + door_upto))
			{
				if(door.transform.position.y==(door_initial_pos + door_upto))
				{
					return;
				}
				door.transform.position+=new Vector3(0, door_speed*Time.deltaTime, 0);
				is_going_up=true;
				is_going_down=false;

			}
			else
			{
				is_going_up=false;
				// Snapping to the exact top height matters because take_care_of_sound tests the
				// height with ==.
				door.transform.position = new Vector3(door.transform.position.x, (door_initial_pos + door_upto), door.transform.position.z);
			}
		}

		if(current_state=="off")
		{
			if(door.transform.position.y>(door_initial_pos))
			{
				door.transform.position+=new Vector3(0, -door_down_speed*Time.deltaTime , 0);
				is_going_up=false;
				is_going_down=true;
				
			}
			else
			{
				is_going_down=false;
				// Same snap at the rest height, so is_down can become true.
				door.transform.position = new Vector3(door.transform.position.x, (door_initial_pos), door.transform.position.z);

			}
		}


	}

	void take_care_of_sound()
	{
		if(door.transform.position.y == (door_initial_pos + door_upto) )
		{
			is_up=true;
		}
		else
		{
			is_up=false;
		}

		if(door.transform.position.y == (door_initial_pos) )
		{
			is_down=true;
		}
		else
		{
			is_down=false;
		}


		if(is_up && s_up!=null)
		{
			if(!s_up_has_played)
			{
				s_up.Play();
				s_up_has_played = true;
			}
		}
		else
		{
			s_up_has_played = false;
		}

		if(is_down && s_down!=null)
		{
			if(!s_down_has_played)
			{
				s_down.Play();
				s_down_has_played = true;
			}
		}
		else
		{
			s_down_has_played = false;
		}

		if(s_going_up!=null)
		{
			if(is_going_up)
			{
				if(!s_going_up.isPlaying)
				{
					s_going_up.Play();
				}
			}
			else
			{
				if(s_going_up.isPlaying)
				{
					s_going_up.Stop();
				}
			}
		}

		if(s_going_down!=null)
		{
			if(is_going_down)
			{
				if(!s_going_down.isPlaying)
				{
					s_going_down.Play();
				}
			}
			else
			{
				if(s_going_down.isPlaying)
				{
					s_going_down.Stop();
				}
			}
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Takes the camera's x and z with the child's own y, so the direction is level and the
		// switch only turns about its vertical axis.
		look_direction = new Vector3(Camera.main.transform.position.x, transform.GetChild(0).position.y, Camera.main.transform.position.z) - transform.GetChild(0).position;

		if(current_state=="on")
		{
			// In the on state go_on no longer runs, so the facing is set again here every frame.
			vswitch.transform.rotation = Quaternion.LookRotation(look_direction);
		}

		react_appropriately();

		if(door!=null)
		{
			take_care_of_door();
			take_care_of_sound();
		}

		light.GetComponent<Light>().color =eyeball.renderer.material.color;
	}
}
