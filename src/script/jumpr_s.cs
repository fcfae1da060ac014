/*
 * Moves an enemy through a grid of floor tiles, but only on frames when the main camera cannot see
 * it. Each Update decides visibility from the renderer and from eight raycasts toward the
 * bounding-box corners, then either freezes the body or calls move, which runs one of four
 * strategies picked by Moves. In the player-path mode, fill_path collects the floor tiles lying
 * between it and the player into floors_in_cast, and move_on_player_path walks to the nearest
 * listed tile and drops each one once reached. A respawn flag, raised after an inactive timeout or
 * after the player pushes forward for 3 seconds while it is unseen, makes Update ask labyrinthe to
 * relocate it. The first frame it becomes visible activates it, and jumpr_sound_s reacts to the
 * same visibility flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class jumpr_s : MonoBehaviour {

	/// <summary>
	/// Chooses which of the four movement routines move dispatches to on each unseen frame.
	/// </summary>
	public enum moves {straight_to_player, on_player_axes, on_player_path, to_spots};
	public float speed;
	/// <summary>
	/// Ray length used by is_blocked_x and is_blocked_z; any non-player collider within this
	/// distance blocks that axis.
	/// </summary>
	public float length_of_isblocked_cast;
	/// <summary>
	/// Seconds that move counts in elapsed while inactive under lvl2_respawn before it raises
	/// needs_to_respawn.
	/// </summary>
	public float lvl2_time_before_retryrespawn;
	public moves Moves;
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public GameObject spot;

	[HideInInspector]
	public float elapsed;
	/// <summary>
	/// Seconds spent unseen while forward input is held; reaching 3 triggers a respawn, and it is
	/// cleared when the enemy is seen or the input is released.
	/// </summary>
	private float elapsed_notseen_goingforward = 0.0F;

	public Labyrinthe labyrinthe;
	
	private Vector3 last_position;
	private Transform last_player_transform;
	
	
	private Transform player_transform;
	/// <summary>
	/// Absolute X and Z distances to the player, refreshed at the start of each move_on_axes call.
	/// </summary>
	private float dx;
	private float dz;
	/// <summary>
	/// Recomputed every Update: true only when the renderer is drawn and at least one corner has a
	/// clear line from the camera.
	/// </summary>
	public bool jumpr_is_visible = false;
	public bool lvl2_respawn= false;
	public bool needs_to_respawn = false;
	public bool nonsquare_floors = true;
	public float distance_from_player;
	public int jumpr_i;
	public int jumpr_j;
	public int start_i;
	public int start_j;
	/// <summary>
	/// When this equals p_id, Update clears the path every frame, and in nonsquare_floors mode the
	/// path mode heads straight at the player.
	/// </summary>
	public int jumpr_id;
	public int p_id;
	[HideInInspector]
	public List<GameObject> floors_in_cast;
	/// <summary>
	/// Previous and current visibility, kept only so was_just_seen can detect the frame visibility
	/// turns on.
	/// </summary>
	private bool last_visibility_state;
	private bool visibility_state;
	public bool is_activated = false;
	public bool autoswitch_spots;
	public GameObject[] spots_array;
	[HideInInspector]
	public int current_spot_id;
	public Vector3 initial_pos;
	// Use this for initialization
	public void Start () {
		elapsed = 0.0F;
		// In autoswitch mode the route begins at the first spot, so spots_array needs at least one
		// element.
		if (autoswitch_spots) {
			spot = spots_array[0];
		}
		initial_pos = transform.position;
		Debug.Log("JUMPEUR STARTDUKGFHGUIHDFUIGHFUKGHUDFHGUIHDFU");
		// Looked up by tag once; every movement mode and Update read it afterwards.
		player = GameObject.FindGameObjectWithTag("Player");
		floors_in_cast = new List<GameObject>();
	}


	/// <summary>
	/// Casts a ray from the camera toward each of the eight corners of the collider bounds and
	/// counts a corner as blocked when the first hit lies nearer than the corner itself. It returns
	/// true only when all eight are blocked, so a single clear line of sight counts as seen.
	/// </summary>
	public bool is_hidden() {
        List<RaycastHit> hits = new List<RaycastHit>();
        RaycastHit hit;
		Vector3 camera_position= GameObject.FindWithTag("MainCamera").transform.position;
        int nb_true_hits = 0;


        // Rays reach 1000 units; a corner farther away, or a ray that hits nothing, counts as
        // unblocked.
        if (Physics.Raycast(camera_position,transform.collider.bounds.max-camera_position, out hit, 1000)){
			#region testhits
			if (hit.distance < Vector3.Distance(camera_position, transform.collider.bounds.max)){
				nb_true_hits+=1;
				hits.Add(hit);
				}
			} 
		if (Physics.Raycast(camera_position,new Vector3(transform.collider.bounds.max.x, transform.collider.bounds.max.y, transform.collider.bounds.min.z)-camera_position, out hit, 1000))
            if (hit.distance < Vector3.Distance(camera_position, new Vector3(transform.collider.bounds.max.x, transform.collider.bounds.max.y, transform.collider.bounds.min.z))){
				nb_true_hits+=1;
				hits.Add(hit);
				}
			
		if (Physics.Raycast(camera_position,transform.collider.bounds.min-camera_position, out hit, 1000))
            if (hit.distance < Vector3.Distance(camera_position, transform.collider.bounds.min)){
				nb_true_hits+=1;
				hits.Add(hit);
            }
		if (Physics.Raycast(camera_position,new Vector3(transform.collider.bounds.min.x, transform.collider.bounds.max.y, transform.collider.bounds.min.z)-camera_position, out hit, 1000)){
			if (hit.distance < Vector3.Distance(camera_position, new Vector3(transform.collider.bounds.min.x, transform.collider.bounds.max.y, transform.collider.bounds.min.z))){
				nb_true_hits+=1;
				hits.Add(hit);
            }
		
		}
		
		if (Physics.Raycast(camera_position,new Vector3(transform.collider.bounds.min.x, transform.collider.bounds.max.y, transform.collider.bounds.max.z)-camera_position, out hit, 1000)){
			if (hit.distance < Vector3.Distance(camera_position, new Vector3(transform.collider.bounds.min.x, transform.collider.bounds.max.y, transform.collider.bounds.max.z))){
				nb_true_hits+=1;
				hits.Add(hit);
            }
		
		}
		
		if (Physics.Raycast(camera_position,new Vector3(transform.collider.bounds.min.x, transform.collider.bounds.min.y, transform.collider.bounds.max.z)-camera_position, out hit, 1000)){
			if (hit.distance < Vector3.Distance(camera_position, new Vector3(transform.collider.bounds.min.x, transform.collider.bounds.min.y, transform.collider.bounds.max.z))){
				nb_true_hits+=1;
				hits.Add(hit);
            }
		
		}
		if (Physics.Raycast(camera_position,new Vector3(transform.collider.bounds.max.x, transform.collider.bounds.min.y, transform.collider.bounds.min.z)-camera_position, out hit, 1000)){
			if (hit.distance < Vector3.Distance(camera_position, new Vector3(transform.collider.bounds.max.x, transform.collider.bounds.min.y, transform.collider.bounds.min.z))){
				nb_true_hits+=1;
				hits.Add(hit);
            }
		
		}
		
		if (Physics.Raycast(camera_position,new Vector3(transform.collider.bounds.max.x, transform.collider.bounds.min.y, transform.collider.bounds.max.z)-camera_position, out hit, 1000)){
			if (hit.distance < Vector3.Distance(camera_position, new Vector3(transform.collider.bounds.max.x, transform.collider.bounds.min.y, transform.collider.bounds.max.z))){
				nb_true_hits+=1;
				hits.Add(hit);
            }
		}
		#endregion
		
		
		// Green debug lines mark only the blocked corners.
		foreach(RaycastHit h in hits){
			Debug.DrawLine(camera_position,h.point,Color.green);
		}
		
		if (nb_true_hits == 8){
			return true;
		} 
		return false;
		
	}
	
	

	
	/// <summary>
	/// Returns true only on the call where visibility flips from false to true. Each call shifts
	/// the stored state, so a second call in the same frame would return false; Update checks Moves
	/// first, so at most one call happens per frame.
	/// </summary>
	public bool was_just_seen(){
		last_visibility_state = visibility_state;
		visibility_state = jumpr_is_visible;

		if (visibility_state && ! last_visibility_state){
			return true;
		}
		return false;
	}
	public void move(){
		
		// An inactive enemy in lvl2 mode never moves: it waits lvl2_time_before_retryrespawn
		// seconds, then raises the respawn flag on every later frame.
		if (!is_activated && lvl2_respawn ) {
			if (elapsed < lvl2_time_before_retryrespawn){
				elapsed += Time.deltaTime;
			} else {
			needs_to_respawn = true;
			}
			return;
		}
		switch (Moves){
		case moves.straight_to_player:
			move_straight();
			break;
		case moves.on_player_axes:
			move_on_axes();	
			break;
		case moves.on_player_path:
			move_on_player_path();
			break;
		case moves.to_spots:
			move_to_spot();
			break;
		}
	
	}

	//adds new player position to the path list, but only if the path is not empty or the jumpr is visible
	public void add_new_ppos_to_path(){
		// Nothing filters duplicates, so repeated calls while the player stays on one tile append
		// that tile again.
		if (floors_in_cast.Count != 0 || jumpr_is_visible){
			floors_in_cast.Add(labyrinthe.array_floor[labyrinthe.player_i,labyrinthe.player_j]);
				}
		}

	public void move_to_spot(){
		Vector3 pos;
		Vector3 moveVector;
		// The own position is lifted to the spot's height so the 0.5 arrival test measures only
		// horizontal distance.
		pos = new Vector3(transform.position.x,spot.transform.position.y,transform.position.z);
	
		if (Vector3.Distance(pos,spot.transform.position)>0.5f){
			moveVector = spot.transform.position - pos;
			// The step is speed times frame time along the flattened direction; for example, speed
			// 4 at 0.02 s moves 0.08 units.
			transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
			transform.rotation = Quaternion.LookRotation(moveVector);
		} else {
			// On arrival it snaps X and Z onto the spot and turns to the spot's facing.
			transform.position = new Vector3(spot.transform.position.x, transform.position.y, spot.transform.position.z);
			transform.rotation = Quaternion.LookRotation(spot.transform.forward);
			if (autoswitch_spots){
				// It advances only while a next spot exists, so it stays parked at the last spot.
				if (current_spot_id + 1 < spots_array.Length){
					current_spot_id += 1;
					spot = spots_array[current_spot_id];
				}
			}
		}
		
	}

	public void move_straight(){
		Vector3 moveVector = player.transform.position - transform.position;
		// Unlike the other modes, this one pushes the rigidbody; Update makes the body
		// non-kinematic just before calling move, so the force takes effect.
		rigidbody.AddForce(moveVector.normalized.x * speed,0,moveVector.normalized.z * speed);
	}

	/// <summary>
	/// Moves along a single world axis per frame, preferring the axis with the smaller gap unless
	/// that gap is under 1, and switching axes when a ray finds the preferred one blocked.
	/// </summary>
	public void move_on_axes() {
		dx = Mathf.Abs(transform.position.x - player.transform.position.x);
		dz = Mathf.Abs(transform.position.z - player.transform.position.z);
		// When both axes are blocked it stays still this frame.
		if (is_blocked_x() &&is_blocked_z()){
				return;
			}
		
		// For example, dx 3 and dz 5 choose X, while dx 0.5 and dz 5 fail this test and fall to Z
		// through the dx < 1 clause; with dx equal to dz and both at least 1, neither branch runs.
		if ((dx < dz && dx >= 1) || dz < 1) {
			if (is_blocked_x()){
				move_on_z();
			} else {
				move_on_x();	
			}
		} 
		else if (dz < dx || dx < 1){
			if (is_blocked_z()){
				move_on_x();
			} else {
				move_on_z();	
			}
		}
	}

	public void move_on_player_path() {
	
		// The grid cell comes from the offset to the labyrinthe origin divided by the tile scale
		// and truncated: an X offset of 7.5 with scale 3 gives i = 2.
		jumpr_i = (int)((transform.position.x - labyrinthe.transform.position.x) / labyrinthe.floor.transform.localScale.x);
		jumpr_j = (int)((transform.position.z - labyrinthe.transform.position.z) / labyrinthe.floor.transform.localScale.z);
		
		
		if (floors_in_cast.Count !=0 && floors_in_cast[0] !=null){
		RaycastHit[] hits;
			// Rays of 1.5 units in the four axis directions flag any wall hit, through its
			// grandparent's wall_s, to open.
			hits = Physics.RaycastAll(transform.position, new Vector3(1,0,0), 1.5f);
			foreach (RaycastHit hit in hits){
				if	(hit.collider.gameObject.tag == "wall") {
					hit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<wall_s>().needs_to_open_asap = true;
				}
			}
			hits = Physics.RaycastAll(transform.position, new Vector3(-1,0,0), 1.5f);
			foreach (RaycastHit hit in hits){
				if	(hit.collider.gameObject.tag == "wall") {
					hit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<wall_s>().needs_to_open_asap = true;
				}
			}
			hits = Physics.RaycastAll(transform.position, new Vector3(0,0,1), 1.5f);
			foreach (RaycastHit hit in hits){
				if	(hit.collider.gameObject.tag == "wall") {
					hit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<wall_s>().needs_to_open_asap = true;
				}
			}
			hits = Physics.RaycastAll(transform.position, new Vector3(0,0,-1), 1.5f);
			foreach (RaycastHit hit in hits){
				if	(hit.collider.gameObject.tag == "wall") {
					hit.collider.gameObject.transform.parent.parent.gameObject.GetComponent<wall_s>().needs_to_open_asap = true;
				}
			}
			// The nearest tile is picked by distance rather than list order.
			GameObject closest_floor = floors_in_cast[0];
			foreach (GameObject floor in floors_in_cast){
				if (closest_floor != null && Vector3.Distance(transform.position,floor.transform.position) < Vector3.Distance(transform.position,closest_floor.transform.position)){
					closest_floor = floor;
				}
			}

			Vector3 pos;
			Vector3 moveVector, floor_direction;
			pos = new Vector3(transform.position.x,0,transform.position.z);
			// floor_direction is exactly ±1 on one axis only when the target tile shares a row or
			// column with the enemy's current cell.
			floor_direction = (closest_floor.transform.position - labyrinthe.array_floor[jumpr_i,jumpr_j].transform.position).normalized;
			// When the target lies straight along one axis but the enemy is more than 0.5 units
			// off that row or column, it first slides sideways to line up, so it moves along grid
			// lines.
			if (((floor_direction.x == 1 || floor_direction.x == -1) && Mathf.Abs(closest_floor.transform.position.z - transform.position.z) > 0.5f)			                                                              
			    || ((floor_direction.z == 1 || floor_direction.z == -1) && Mathf.Abs(closest_floor.transform.position.x - transform.position.x) > 0.5f)){			         
			    if (((floor_direction.x == 1 || floor_direction.x == -1) && Mathf.Abs(closest_floor.transform.position.z - transform.position.z) > 0.5f)){
					moveVector = new Vector3(transform.position.x,0,closest_floor.transform.position.z) - pos;
					transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
					transform.rotation = Quaternion.LookRotation(moveVector);
				}
				if (((floor_direction.z == 1 || floor_direction.z == -1) && Mathf.Abs(closest_floor.transform.position.x - transform.position.x) > 0.5f)){
					moveVector = new Vector3(closest_floor.transform.position.x,0,transform.position.z) - pos;
					transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
					transform.rotation = Quaternion.LookRotation(moveVector);
				}
			}
			else {
				// Otherwise it heads straight for the tile, and once it is within 0.5 units the
				// tile leaves the list and the next nearest becomes the target.
				if (Vector3.Distance(pos,closest_floor.transform.position)>0.5f ){
					moveVector = closest_floor.transform.position - pos;
					transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
					transform.rotation = Quaternion.LookRotation(moveVector);
				} else {
					floors_in_cast.Remove(closest_floor);
				}
			}
		}   else if (nonsquare_floors) {
			if (jumpr_id == p_id) {
				Vector3 moveVector;
				moveVector = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z) - transform.position;
				transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
				transform.rotation = Quaternion.LookRotation(moveVector);
			}
		}   else if (jumpr_i == labyrinthe.player_i && jumpr_j == labyrinthe.player_j) {

			Vector3 moveVector;
			moveVector = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z) - transform.position;
			transform.position += new Vector3(moveVector.normalized.x * speed * Time.deltaTime, 0, moveVector.normalized.z * speed * Time.deltaTime);
			transform.rotation = Quaternion.LookRotation(moveVector);
		
		}
	}

	/**fill path with the floors between the jumpr and the player */
	public void fill_path() {
		RaycastHit[] hits;
		Vector3 pos;
		Vector3 p_pos;
		// Both ends are placed at the height of tile [0,0], so the ray runs along the floor plane
		// through the tiles.
		pos = new Vector3(transform.position.x,labyrinthe.array_floor[0,0].transform.position.y,transform.position.z);
		p_pos = new Vector3(player.transform.position.x,labyrinthe.array_floor[0,0].transform.position.y,player.transform.position.z);
		// The ray length equals the distance between the two points, so only tiles between the
		// enemy and the player are collected.
		hits = Physics.RaycastAll(pos,p_pos - pos, Vector3.Distance(pos,p_pos));
		// The old path is discarded before the new tiles are added.
		floors_in_cast.Clear();
		foreach(RaycastHit hit in hits){
			if (hit.collider.gameObject.tag == "floor"){
				floors_in_cast.Add(hit.collider.gameObject);
			}
		}
		// If no floor tile was hit, the enemy's own cell from the last move_on_player_path is
		// used, so the list is never empty afterwards.
		if (floors_in_cast.Count == 0 ){
			floors_in_cast.Add(labyrinthe.array_floor[jumpr_i,jumpr_j]);
		}
	}

	/// <summary>
	/// The ray points along the sign of the player's X offset; only a hit on something not tagged
	/// Player counts as blocked.
	/// </summary>
	private bool is_blocked_x() {
		RaycastHit hit;
		Vector3 moveVector = player.transform.position - transform.position;
		if (Physics.Raycast(transform.position,new Vector3(moveVector.x,0,0).normalized,out hit, length_of_isblocked_cast)){
			if(hit.collider.gameObject.tag != "Player"){
				return true;
			}
			return false;
		}
		return false;
	}
	private bool is_blocked_z() {
		RaycastHit hit;
		Vector3 moveVector = player.transform.position - transform.position;
		if (Physics.Raycast(transform.position,new Vector3(0,0,moveVector.z).normalized,out hit, length_of_isblocked_cast)){
			if(hit.collider.gameObject.tag != "Player"){
				return true;
			}
			return false;
		}
		return false;
	}
	private void move_on_x() {
		float diffx;
		diffx = player.transform.position.x - transform.position.x;
		// The body is made kinematic so physics does not fight the direct transform step; the next
		// unseen Update makes it non-kinematic again before moving.
		rigidbody.isKinematic = true;
		// The step is a fixed speed times frame time toward the player's X; a difference of
		// exactly 0 steps in the positive direction.
		if (diffx < 0) {
			transform.position += new Vector3(-speed * Time.deltaTime, 0, 0);
		} else {
			transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
		}
	}
	private void move_on_z() {
		float diffz;

		diffz = player.transform.position.z - transform.position.z;
		rigidbody.isKinematic = true;
		if (diffz < 0) {
			transform.position += new Vector3(0, 0, -speed * Time.deltaTime);
		} else {
			transform.position += new Vector3(0, 0, speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Resets every tile in array_floor to white first, so that only the current path tiles end up
	/// green.
	/// </summary>
	public void paint_path(){
		GameObject[,] table = labyrinthe.array_floor;
		GameObject floor;
		int size_x = table.GetLength(0);
		int size_y = table.GetLength(1);
		for (int i = 0; i < size_x; i++){
			for (int j = 0; j < size_y; j++){
				floor = table[i,j];
				floor.renderer.material.color = Color.white;
			}
		}
		
		foreach (GameObject g in floors_in_cast){
			g.renderer.material.color = Color.green;
		}
	}

	public bool has_hit_player(){
		if (player != null) {
			// The test measures from the first child's position, not from the root, with a fixed
			// radius of 4 units.
			if (Vector3.Distance(transform.GetChild(0).position, player.transform.position) < 4) {
				return true;
			}
			return false;
		}
		return false;
	}
	
	public void if_hit_wall_open_it(){
		RaycastHit wall;
		
		// A sphere of radius 3 is cast down along the enemy's own up axis; a wall hit keeps its X
		// and Z rotation and sets its Y rotation to zero.
		if (Physics.SphereCast(new Ray(transform.position,-transform.up),3,out wall)){
			if (wall.collider.gameObject.tag == "wall") {
				Debug.Log("IT'S A WALL");
				wall.collider.gameObject.transform.rotation = Quaternion.Euler(new Vector3(wall.collider.gameObject.transform.rotation.eulerAngles.x, 0, wall.collider.gameObject.transform.rotation.eulerAngles.z));
			}
		}
	}

	public void check_if_should_respawn() {
		if (!lvl2_respawn) {
			return;
		}
		
		// jumpr_is_visible still holds last frame's value here, because Update runs this before
		// recomputing visibility.
		if (!jumpr_is_visible ) {
			if (Input.GetAxis("Vertical") > 0) {
				if (elapsed_notseen_goingforward < 3.0F) {
					elapsed_notseen_goingforward += Time.deltaTime;
				} else {
					// Triggering also hides the animated object and deactivates the enemy, and
					// move then starts the inactive wait.
					elapsed_notseen_goingforward = 0;
					needs_to_respawn = true;
					GetComponent<jumpr_sound_s>().to_animate.SetActive(false);
					GetComponent<jumpr_s>().is_activated = false;
				}
			} else {
				elapsed_notseen_goingforward = 0;
			}
		}
	}
	
	void Update () {


		// The respawn check runs first, and labyrinthe.move_jumpr is called on every frame the
		// flag stays raised.
		if (!needs_to_respawn)
			check_if_should_respawn();
		if (needs_to_respawn) {
			labyrinthe.move_jumpr();
		}
		// The path is cleared when the ids match and rebuilt only when they differ, the path is
		// empty and the camera has a line of sight.
		if (p_id == jumpr_id && floors_in_cast.Count != 0) {
			floors_in_cast.Clear();
		}
		if (p_id != jumpr_id && floors_in_cast.Count == 0 && !is_hidden()) {
			fill_path();
		}
		// The neck bone is turned to look at the camera, then pitched back 90 degrees on X.
		Transform neck = transform.GetChild(0).FindChild("jpr_anim/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bone003");
		
		neck.LookAt(Camera.main.transform.position);
		neck.rotation = Quaternion.Euler(new Vector3(neck.rotation.eulerAngles.x - 90, neck.rotation.eulerAngles.y, neck.rotation.eulerAngles.z));
		distance_from_player = Vector3.Distance(transform.position, player.transform.position);
		Debug.DrawLine(new Vector3(player.transform.position.x, 0, player.transform.position.z), new Vector3(transform.position.x, 0, transform.position.z), Color.red);
	 	// Visibility starts false and becomes true only in the branch where the renderer is drawn
	 	// and no corner test hides it; only an unseen enemy moves, and a seen one is frozen
	 	// kinematic.
	 	jumpr_is_visible = false;
		if (!transform.GetChild(0).FindChild("CLOWN").renderer.isVisible) {
			rigidbody.isKinematic = false;
			move();
		} else if (is_hidden()){
			rigidbody.isKinematic = false;
			move();
		} else {
			jumpr_is_visible = true;
			rigidbody.isKinematic = true;
			elapsed_notseen_goingforward = 0;
			
		}

		// For spot mode, the first sighting activates the route; once activated, was_just_seen is
		// no longer called here.
		if (Moves == moves.to_spots && !is_activated && was_just_seen()) {
			is_activated = true;
		}
		
		// In path mode, each new sighting rebuilds the path; the first one also turns the enemy to
		// face opposite the player's yaw, shows the animated object and activates it.
		if (Moves == moves.on_player_path && was_just_seen()){
			fill_path();
			if (!is_activated){
				// If the player's animation is playing, activation is skipped, and because the
				// sighting edge is already used, it waits for a later fresh sighting.
				if (player.animation.isPlaying){
					return;
				}
				GetComponent<jumpr_sound_s>().to_animate.SetActive(true);
				transform.eulerAngles = new Vector3(0, player.transform.eulerAngles.y + 180, 0);
				is_activated = true;
           }
		} 
		if (labyrinthe != null && !labyrinthe.failed && !labyrinthe.won && has_hit_player()){
		}

		
	}
}
