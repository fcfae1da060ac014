/*
 * Drives a tutorial labyrinth: Start opens every wall, sets the hand-held map material and sets
 * lvl_part. Reveal accepts only cell (1,0), where it hides that floor, plays the lift animation
 * and launches confetti; every other cell blinks "wrong". Update runs the base logic while
 * lvl_part is "lab" or "lab_nosolve", and stores the player position that Reveal checks.
 */
using UnityEngine;

public class tuto2_script : Labyrinthe {
    private map_screen m_screen;

    public Material[] maps;
    private GameObject map;

    private bool needs_to_tp_player = false;
    
    private GameObject[] particles_win;
    public GameObject lift;
    public GameObject confettis;
    private string lvl_part;
    private Vector3 ppos;
    
    public override void Start() {
        Screen.showCursor = false;

        // The base setup runs before the walls are opened and before player's child is looked up
        // below.
        base.Start ();

        open_all(array_wall_h);
        open_all(array_wall_v);
        // lvl_part is only assigned here, so the check in Update passes on every frame after
        // Start.
        lvl_part = "lab_nosolve";
        map = player.transform.FindChild ("hand_origin/FBX_main/version003").gameObject;
        m_screen = GameObject.Find("m_screen").GetComponent<map_screen>();
        map.renderer.material = maps[0];

    }

    public override void Reveal() {
	// ppos is stored in Update, so once the player has dropped below floor (0,0) through the
	// removed tile, Reveal does nothing.
	if (ppos.y<array_floor[0,0].transform.position.y) {
	  return;
	}
        
        if ((player_i == 1) && (player_j == 0)) {
            m_screen.trigger_blink(player_i,player_j,"right");
            array_floor[1,0].SetActive(false);
            lift.animation.Play();
            confettis.GetComponent<s_confettis_mp>().launch_particles();
        }

        else {
            m_screen.trigger_blink(player_i,player_j,"wrong");
        }
        
    }

    public override void Shuffle() {
    }
    
    public override void Update() {
        if ((lvl_part == "lab") || (lvl_part == "lab_nosolve")) {
          base.Update();
        }
	ppos = player.transform.position;
    }
}
