/*
 * Runs a 4x4 floor-only maze level on top of the Labyrinthe base. Start finds the player, the map
 * screen and an optional jumpr, builds the floor grid and hides the transition room. Reveal reads
 * the floor id kept in the player's s_mapstate, turns it into a map cell and blinks the map. Id 2
 * starts the win sequence; any other id queues a teleport back to cell (1,3), which Update
 * performs once the blink ends. After a win, Update waits until the camera tilts upward, then
 * swaps the win floor for a tunnel and knocks the quarter's props loose.
 */
using UnityEngine;

public class lab_floors_only : Labyrinthe {
  
  private map_screen m_screen;

  private s_mapstate pstate;
  
  /// <summary>
  /// Set by a wrong Reveal and cleared in Update once the player has been moved back.
  /// </summary>
  private bool needs_to_tp_player = false;

  /// <summary>
  /// Set by start_win_transition and cleared by remove_win_floor_and_add_tunnel, so the floor swap
  /// happens only once per win.
  /// </summary>
  private bool needs_to_remove_winfloor = false;
  
  public GameObject winparticles;
  public GameObject winquarter;
  private GameObject props_in_quarter;
  private GameObject transition_room;
  /// <summary>
  /// Ordered by winquarter yaw 0, 90, 180, 270; remove_win_floor_and_add_tunnel picks one of them.
  /// </summary>
  public GameObject[] possiblewinfloors;
  /// <summary>
  /// The tunnel index does not follow the floor index: yaw 0 uses 1, 90 uses 3, 180 uses 2 and 270
  /// uses 0.
  /// </summary>
  public GameObject[] wintunnels;
  public GameObject[] lookupthings;
  public GameObject[] lhouses;
  
  
  public override void Start () {
    // props_container is a sibling of winquarter under the same parent; add_physics pushes its
    // children after a win.
    props_in_quarter = winquarter.transform.parent.FindChild("props_container").gameObject;
    
    player = GameObject.FindGameObjectWithTag("Player");
    player_position = player.transform.position;
    
    m_screen = GameObject.Find("m_screen").GetComponent<map_screen>();
    pstate = player.GetComponent<s_mapstate>();
	Debug.Log("pstate_id : "+pstate.id);
    
    if (GameObject.Find("jumpr") != null) {
            jumpr = GameObject.Find("jumpr");
            jumpr.GetComponent<jumpr_s>().labyrinthe = GetComponent<Labyrinthe>();
            
        }
    
    array_floor = new GameObject[labyrinth_width,labyrinth_height];
    Spawn_floor();
    Check_player_position();
    // GameObject.Find only returns active objects, so the room is looked up while active and then
    // hidden; start_win_transition shows it again through this reference.
    transition_room = GameObject.Find("T2-3");
    transition_room.SetActive(false);
  }

  public override void Shuffle() {
  }

  public override void Reveal() {
    int pid = pstate.id;
    
    // Only id 2, map cell (1,3), counts as the right floor.
    if (pid == 2) {
        m_screen.trigger_blink(get_map_pos(pid)[0],get_map_pos(pid)[1],"right");
	    start_win_transition();
    }

    else {
        m_screen.trigger_blink(get_map_pos(pid)[0],get_map_pos(pid)[1],"wrong");
        // The teleport waits in Update until m_screen.needs_to_blink is false, so the "wrong"
        // blink finishes first.
        needs_to_tp_player = true;
    }
    
  }
  
  public void start_win_transition() {
      winparticles.GetComponent<s_confettis_mp>().launch_particles();
      jumpr.SetActive(false);
      needs_to_remove_winfloor = true;
      lookupthings[0].SetActive(true);
      lookupthings[1].SetActive(true);
      // Turning quarter_s off stops winquarter from turning again, so the yaw read in
      // remove_win_floor_and_add_tunnel stays fixed.
      winquarter.GetComponent<quarter_s>().enabled = false;
      stop_lighthouses();
      transition_room.SetActive(true);
  }
  
  public void stop_lighthouses() {
      foreach (GameObject a in lhouses) {
          a.GetComponent<lighthouse_s>().enabled = false;
          // Every lighthouse is left at a yaw of 28 degrees, with pitch and roll at zero.
          a.transform.eulerAngles = new Vector3(0,28f,0);
      }
  }
  
  public void remove_win_floor_and_add_tunnel() {
      // Yaw is rounded because quarter_s turns in 90-degree steps with float drift; for example
      // 90.0003 rounds to 90, which hides floor 1 and shows tunnel 3. The % 360 only on this
      // branch maps a rounded 360 (from 359.9997) to 0.
      if (Mathf.RoundToInt(winquarter.transform.eulerAngles.y) % 360 == 0) {
          possiblewinfloors[0].SetActive(false);
          wintunnels[1].SetActive(true);
      }
      if (Mathf.RoundToInt(winquarter.transform.eulerAngles.y) == 90) {
          possiblewinfloors[1].SetActive(false);
          wintunnels[3].SetActive(true);
      }
      if (Mathf.RoundToInt(winquarter.transform.eulerAngles.y) == 180) {
          possiblewinfloors[2].SetActive(false);
          wintunnels[2].SetActive(true);
      }
      if (Mathf.RoundToInt(winquarter.transform.eulerAngles.y) == 270) {
          possiblewinfloors[3].SetActive(false);
          wintunnels[0].SetActive(true);
      }
      // Clearing the flag stops Update from calling this again on later frames.
      add_physics();
      needs_to_remove_winfloor = false;
  }
  
  /// <summary>
  /// Each prop child gets a new Rigidbody, torque 30 about its local x axis and force 30 along its
  /// local z axis.
  /// </summary>
  public void add_physics() {
      for (int i = 0; i < props_in_quarter.transform.childCount; i++) {
          props_in_quarter.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
          props_in_quarter.transform.GetChild(i).gameObject.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(30f,0,0));
          props_in_quarter.transform.GetChild(i).gameObject.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0,0,30f));
      }
  }

  /// <summary>
  /// Maps floor ids 1 to 16 to {column, row} cells of the 4x4 map; for example id 7 gives {3,2}.
  /// Any other id falls through to {0,0}.
  /// </summary>
  private int[] get_map_pos(int pid) {
    int[] ret = new int[2];
    switch (pid)
        {
            case 1:
                ret = new int[] {0,3};
                break;
            case 2:
                ret = new int[] {1,3};
                break;
            case 3:
                ret = new int[] {1,2};
                break;
            case 4:
                ret = new int[] {0,2};
                break;
            case 5:
                ret = new int[] {2,3};
                break;
            case 6:
                ret = new int[] {3,3};
                break;
            case 7:
                ret = new int[] {3,2};
                break;
            case 8:
                ret = new int[] {2,2};
                break;
            case 9:
                ret = new int[] {2,1};
                break;
            case 10:
                ret = new int[] {3,1};
                break;
            case 11:
                ret = new int[] {3,0};
                break;
            case 12:
                ret = new int[] {2,0};
                break;
            case 13:
                ret = new int[] {0,1};
                break;
            case 14:
                ret = new int[] {1,1};
                break;
            case 15:
                ret = new int[] {1,0};
                break;
            case 16:
                ret = new int[] {0,0};
                break;
        }
    return ret;
  }
 
  /// <summary>
  /// Sends the player back to cell (1,3), turns them 45 degrees of yaw and resets the jumpr.
  /// </summary>
  public override void tp_player() {
      Spawn_player_nowalls(1,3);
      player.transform.eulerAngles += new Vector3(0,45f,0);
      setup_jpr_respawn();
  }
  
  /// <summary>
  /// Does nothing when no jumpr was found at Start.
  /// </summary>
  public void setup_jpr_respawn() {
      if (jumpr != null) {
          jumpr.GetComponent<jumpr_sound_s>().to_animate.SetActive(false);
          jumpr.GetComponent<jumpr_s>().is_activated = false; 
          jumpr.GetComponent<jumpr_s>().needs_to_respawn = true;
      }
  }

  public override void Update () {
      Check_player_position ();
      if (needs_to_tp_player && !m_screen.needs_to_blink) {
          Spawn_player_nowalls(1,3);
          needs_to_tp_player = false;
          setup_jpr_respawn();
      }
      
      if (needs_to_remove_winfloor) {
          // In Unity, x angles from 300 to 334 mean the camera is tilted up by 26 to 60 degrees,
          // so the floor is swapped while the player looks upward.
          if (Camera.main.transform.eulerAngles.x > 300f && Camera.main.transform.eulerAngles.x < 334f) {
                    remove_win_floor_and_add_tunnel();
          }
      }
      // The M key calls Reveal directly, and the J key resets the jumpr.
      if (Input.GetKeyUp(KeyCode.M)) {
          Reveal();
      }
      if (Input.GetKeyUp(KeyCode.J)) {
          setup_jpr_respawn();
      }

  }
}
