/*
 * Builds a grid of floor rooms (and optionally ceilings) with a rotatable wall between each pair
 * of neighbouring rooms, and reshuffles the walls that no camera sees whenever the player enters a
 * new room. A wall counts as open when its Z rotation is 180 and closed at 0. Every frame inside
 * the grid, Update classifies the player as moving or thinking from the input axes, adds time to
 * the current room and to the current move or think chain, and keeps both chain lists the same
 * length. On_win stores the try, colours a heatmap of time per room and fills the lists OnGUI
 * draws as bar charts; Start_next_try resets the per-try state and opens a new chain slot so
 * chains stay indexed like tries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Labyrinthe : MonoBehaviour {
	public GameObject floor;
	public GameObject wall;
	public GameObject light;
	/// <summary>
	/// All four grids are width by height, but wall_h[*, height-1] and wall_v[width-1, *] stay null
	/// because no wall exists past the last row or column, which is why wall lookups check for
	/// null.
	/// </summary>
	public GameObject[,] array_floor;
	public GameObject[,] array_ceiling;
	public GameObject[,] array_wall_h;
	public GameObject[,] array_wall_v;
	public int labyrinth_width;
	public int labyrinth_height;
	/// <summary>
	/// Scratch list filled and emptied within Close_on_distance.
	/// </summary>
	List<GameObject> list_of_distance_walls;

	/// <summary>
	/// Room index of the player, derived from its position in Check_player_position or set directly
	/// by the Spawn_player methods.
	/// </summary>
	[HideInInspector]
	public int player_i;
	[HideInInspector]
	public int player_j;
	
	[HideInInspector]
	public Vector3 player_position;
	public GameObject player;
	
	public GameObject jumpr_prefab; //ajouter dynamiquement, comportement afor
	public GameObject jumpr;
	
	public int min_nb_of_openings;
	/// <summary>
	/// Cycles through 0..3 in rotate_map.
	/// </summary>
	int current_rotation;
	
	public bool jumpr_from_start = false;
	
	[HideInInspector]
	public bool failed = false;
	[HideInInspector]
	public bool won;
	
	[HideInInspector]
	public GameObject loosecam;
	
	/// <summary>
	/// Seconds of the current try spent moving and not moving, summed by Track_time and truncated
	/// to ints in Make_heatmap.
	/// </summary>
	float elapsed_moving;
	float elapsed_not_moving;
	int play_time;
	/// <summary>
	/// Holds "moving" or "not_moving"; stays null until Start_next_try or the first Track_time call
	/// sets it.
	/// </summary>
	string active_timer;
	string last_active_timer;

	/// <summary>
	/// One entry per finished try: [seconds moving, seconds thinking, their sum].
	/// </summary>
	List<int[]> list_of_tries = new List<int[]>();
	/// <summary>
	/// One list per try, in the same order as list_of_tries; at each index exactly one of the two
	/// lists holds the chain length and the other holds 0.
	/// </summary>
	List<List<float>> list_of_move_chains;
	List<List<float>> list_of_think_chains;
	/// <summary>
	/// Per-try x positions and widths of the chain bars, rebuilt by prepare_move_think_chains and
	/// read by OnGUI.
	/// </summary>
	List<List<float>> list_of_chrono_width_blu = new List<List<float>>();
	List<List<float>> list_of_chrono_width_orange = new List<List<float>>();
	List<List<float>> list_of_chrono_posx = new List<List<float>>();
	/// <summary>
	/// Length in seconds of the current uninterrupted moving or thinking chain.
	/// </summary>
	float elapsed_movethink;
	
	public Texture2D graph_orange;
	public Texture2D graph_blu;
	public GUISkin minostats;

	/// <summary>
	/// Room the player occupied when Start ran; the heatmap places spawn_marker there.
	/// </summary>
	int[] spawn_location;
	/// <summary>
	/// Seconds spent in each room during the current try; replaced by a zeroed grid in
	/// Start_next_try.
	/// </summary>
	float[,] timer_salles;
	TextMesh[,] textmesh;
	
	public bool ceiling = true;
	
	public TextMesh hm_txt;
	
	public GameObject spawn_marker;

	/// <summary>
	/// Arrays must exist before the spawn calls fill them, and the player must be found before
	/// Check_player_position reads it. Because player_i and player_j start at 0, the first
	/// Check_player_position already triggers a Shuffle unless the player stands in room (0,0).
	/// </summary>
	public virtual void Start () {
		array_floor = new GameObject[labyrinth_width, labyrinth_height];
		array_ceiling = new GameObject[labyrinth_width, labyrinth_height];
		array_wall_h = new GameObject[labyrinth_width, labyrinth_height];
		array_wall_v = new GameObject[labyrinth_width, labyrinth_height];
		spawn_location = new int[2];
		
		timer_salles = new float[labyrinth_width,labyrinth_height];
		textmesh = new TextMesh[labyrinth_width, labyrinth_height];
		spawn_marker = (GameObject) Instantiate(spawn_marker);
		
		Spawn_floor();
		Spawn_walls_h();
		Spawn_walls_v();
		if(ceiling)Spawn_ceiling();
		
		player = GameObject.FindGameObjectWithTag("Player");
		loosecam = GameObject.Find("loosecam");
		
		if(GameObject.Find("jumpr") != null)jumpr = GameObject.Find("jumpr");
		
		
		player_position = player.transform.position;
		
		list_of_distance_walls = new List<GameObject>();
		
		// Start gives the first try its chain slot; later tries get theirs from Start_next_try.
		list_of_move_chains = new List<List<float>>();
		list_of_move_chains.Add(new List<float>());
		list_of_think_chains = new List<List<float>>();
		list_of_think_chains.Add(new List<float>());
		Check_player_position();
		spawn_location[0] = player_i;
		spawn_location[1] = player_j;

	}
	
	/// <summary>
	/// Draws nothing until won is set, so the chrono lists have been built by On_win before they
	/// are indexed here.
	/// </summary>
	void OnGUI()
	{
		
		GUI.skin = minostats;
		
		if(won)
		{
		int gui_posy = 100;
		int gui_posx = 100;
		int gui_posx_right = 650;
		
		GUI.TextArea(new Rect(gui_posx + 400, gui_posy - 100, 500, 20), "ORANGE = time spent moving, BLUE = time spent 'thinking'");
		GUI.TextArea(new Rect(gui_posx, gui_posy - 50, 800, 20), "(in the second column, the length of the bars are adjusted in proportion to the longest try)");
		
		// Each try gets two columns 50 px apart vertically: the left bars fill 300 px for the try
		// itself, the right bars are scaled to the longest try. For [30, 10, 40] with a longest
		// try of 80: left widths 30*300/40=225 and 75, right widths 30*300/80=112 and 37, labels
		// "30s (75%)" and "10s (25%)".
		foreach(int[] attempt in list_of_tries)//Pour une tentative
			{
				// IndexOf compares the int[] references, so it finds this exact attempt even if
				// another try has the same values.
				int got_index = list_of_tries.IndexOf(attempt);
				int graph_width_one = attempt[0] * 300/attempt[2];
				int graph_width_two = attempt[1] * 300/attempt[2];
				
				int stat_graph_width_one = attempt[0] * 300/longest_try_playtime();
				int stat_graph_width_two = attempt[1] * 300/longest_try_playtime();
				
				//Premiere colonne
				
					GUI.TextArea(new Rect(gui_posx - 50, gui_posy, 100, 20), "TRY #" + (list_of_tries.IndexOf(attempt) + 1));
					GUI.TextArea(new Rect(gui_posx + 295, gui_posy, 130, 20), " PLAY TIME : " + attempt[2] + "s");
					
					GUI.DrawTexture(new Rect(gui_posx, gui_posy, graph_width_one, 20), graph_orange);
					GUI.DrawTexture(new Rect(gui_posx + graph_width_one, gui_posy, graph_width_two, 20), graph_blu);
					
					//Stats de chaque essai -------
					for(int chain = 0; chain < list_of_chrono_posx[got_index].Count; chain++)
					{
						float blu_width = list_of_chrono_width_blu[got_index][chain];
						float orange_width = list_of_chrono_width_orange[got_index][chain];
						float x_pos = list_of_chrono_posx[got_index][chain];
	
						GUI.DrawTexture(new Rect(x_pos, gui_posy + 20, blu_width, 20), graph_blu);
						GUI.DrawTexture(new Rect(x_pos, gui_posy + 20, orange_width, 20), graph_orange);
					}
					//-------
					
					GUI.Label(new Rect(gui_posx + graph_width_one/2 - 20, gui_posy, 100, 20), attempt[0] + "s (" + attempt[0] * 100/attempt[2] + "%)");
					GUI.Label(new Rect(gui_posx + graph_width_one + graph_width_two/2 - 20, gui_posy, 100, 20), attempt[1] + "s (" + attempt[1] * 100/attempt[2] + "%)");
				
				//Deuxieme colonne
					GUI.TextArea(new Rect(gui_posx_right - 50, gui_posy, 100, 20), "TRY #" + (list_of_tries.IndexOf(attempt) + 1));
					GUI.TextArea(new Rect(gui_posx_right + 295, gui_posy, 130, 20), " PLAY TIME : " + attempt[2] + "s");
					GUI.DrawTexture(new Rect(gui_posx_right, gui_posy, stat_graph_width_one, 20), graph_orange);
					GUI.DrawTexture(new Rect(gui_posx_right + stat_graph_width_one, gui_posy, stat_graph_width_two, 20), graph_blu);
					
					GUI.Label(new Rect(gui_posx_right + stat_graph_width_one/2 - 20, gui_posy, 100, 20), attempt[0] + "s (" + attempt[0] * 100/attempt[2] + "%)");
					GUI.Label(new Rect(gui_posx_right + stat_graph_width_one + stat_graph_width_two/2 - 20, gui_posy, 100, 20), attempt[1] + "s (" + attempt[1] * 100/attempt[2] + "%)");
				//-------------
				
				if(list_of_tries.IndexOf(attempt) == (list_of_tries.Count - 1)) GUI.TextArea(new Rect(gui_posx + 400, gui_posy + 50, 200, 20), "TOTAL PLAY TIME : " + play_time + "s");
				
				
				gui_posy += 50;
				
				
			}
		}
	}
	
	void rotate_map()
	{
		// Wraps 3 back to 0.
		if(current_rotation < 3)current_rotation++;
		else current_rotation = 0;
	}
	
	
	//Fait apparaître jumpr derriere la porte ou se trouve le joueur
	public void spawn_jumper()
	{
		// Only adjacent rooms behind the camera (screen z below 0) are used. Once a clone is
		// created its name contains "(Clone)", so at most one is instantiated per call and later
		// rooms are skipped; jumpr must already be set because it is logged and checked before the
		// test.
		foreach(GameObject room in rooms_around_room(player_i, player_j))
		{
			Vector3 room_position_on_screen = Camera.main.WorldToScreenPoint(room.transform.position);
			Debug.Log("jumpr : " + jumpr.ToString());
			if(room_position_on_screen.z < 0 && jumpr.name.Contains("(Clone)") == false)//Dossier du labyrinthe depend du rapport avec l'image
			{
			jumpr = (GameObject) Instantiate(jumpr_prefab);
			
			jumpr.GetComponent<jumpr_s>().labyrinthe = this;
			
			jumpr.transform.position = new Vector3(room.transform.position.x, jumpr.transform.position.y, room.transform.position.z);
			}
			
		}
	}
	
	//bouge jumpr vers le joueur quand il se trouve hors de la camera
	public virtual void move_jumpr()
	{
					// Teleports jumpr to an adjacent room that is in front of the camera and more
					// than 12 units from the player on the horizontal plane (the player's height
					// is replaced by the room's), resetting its visibility, timer, respawn flag
					// and floor list. If several rooms qualify, the last one in left, down, right,
					// up order wins.
					foreach(GameObject room in rooms_around_room(player_i, player_j))
					{
					Vector3 room_position_on_screen = Camera.main.WorldToScreenPoint(room.transform.position);
					if(room_position_on_screen.z > 0)
					{
						if(Vector3.Distance(room.transform.position, new Vector3(player.transform.position.x, room.transform.position.y, player.transform.position.z)) > 12)
						{
						jumpr.GetComponent<jumpr_s>().jumpr_is_visible = false;
						jumpr.GetComponent<jumpr_s>().elapsed = 0;
						jumpr.transform.position = new Vector3(room.transform.position.x, jumpr.transform.position.y, room.transform.position.z);
						jumpr.GetComponent<jumpr_s>().needs_to_respawn = false;
						jumpr.GetComponent<jumpr_s>().floors_in_cast.Clear();
						}
					}
					}
				
	}
	
	public virtual void tp_player()
	{
		
	}
	
	
	//Fait apparaître le sol
	public void Spawn_floor()
	{
		// Room (i,j) is centred at origin + (i + 0.5) * scale.x in X and (j + 0.5) * scale.z in Z;
		// with scale 10 room (2,1) sits at +25, +15.
		for(int i = 0; i < labyrinth_width; i++)
		{
			for(int j = 0; j < labyrinth_height; j++)
			{
				array_floor[i,j] = (GameObject)GameObject.Instantiate(floor, new Vector3
				                                                  (
				 transform.position.x + i * floor.transform.localScale.x + floor.transform.localScale.x/2, 
				 transform.position.y,//TRES IMPORTANT
				 transform.position.z + j * floor.transform.localScale.z + floor.transform.localScale.z/2),
				 Quaternion.identity);
				
				array_floor[i,j].name = "floor" + i + "_" + j;
				// The floor_s indices let code that only holds the floor object, such as
				// Make_heatmap and Check_if_closed, find its grid cell.
				array_floor[i,j].GetComponent<floor_s>().i = i;
				array_floor[i,j].GetComponent<floor_s>().j = j;
			}
		}
	}
	
	//Fait apparaître le plafond
	void Spawn_ceiling()
	{
		for(int i = 0; i < labyrinth_width; i++)
		{
			for(int j = 0; j < labyrinth_height; j++)
			{
				// Same layout as the floors, lifted by half the wall height minus 0.5; a 10-unit
				// tall wall puts ceilings 4.5 above the origin.
				array_ceiling[i,j] = (GameObject)GameObject.Instantiate(floor, new Vector3
				                                                  (
				 transform.position.x + i * floor.transform.localScale.x + floor.transform.localScale.x/2, 
				 transform.position.y + wall.transform.localScale.y/2 - 0.5f,
				 transform.position.z + j * floor.transform.localScale.z + floor.transform.localScale.z/2),
				 Quaternion.identity);
				
				array_ceiling[i,j].name = "ceil" + i + "_" + j;
				array_ceiling[i,j].GetComponent<floor_s>().i = i;
				array_ceiling[i,j].GetComponent<floor_s>().j = j;
			}
		}
		
	}
	
	void Spawn_walls_h()
	{
		for(int i = 0; i < labyrinth_width; i++)
		{
			for(int j = 0; j < labyrinth_height-1; j++)
			{
				// Horizontal wall (i,j) lies on the edge between rooms (i,j) and (i,j+1), at Z =
				// (j + 1) * scale.z. Its Z rotation starts at 0 or 180, so it begins closed or
				// open at random.
				array_wall_h[i,j] = (GameObject)GameObject.Instantiate(wall, new Vector3
				                                                  (
				 transform.position.x + i * floor.transform.localScale.x + floor.transform.localScale.x/2, 
				 transform.position.y, //TRES IMPORTANT
				 transform.position.z + j * floor.transform.localScale.z + floor.transform.localScale.z),
				 Quaternion.Euler(new Vector3(0, 0, (int)(UnityEngine.Random.value*2)*180)));
				
				array_wall_h[i,j].name = "wall_h_" + i + "_" + j;
			}
		}
	}
	
	void Spawn_walls_v()
	{
		for(int i = 0; i < labyrinth_width-1; i++)
		{
			for(int j = 0; j < labyrinth_height; j++)
			{
				// Vertical wall (i,j) is turned 90 degrees about Y and lies on the edge between
				// rooms (i,j) and (i+1,j), at X = (i + 1) * scale.x.
				array_wall_v[i,j] = (GameObject)GameObject.Instantiate(wall, new Vector3
				                                                  (
				 transform.position.x + i * floor.transform.localScale.x + floor.transform.localScale.x, 
				 transform.position.y, //TRES IMPORTANT
				 transform.position.z + j * floor.transform.localScale.z + floor.transform.localScale.z/2),
				 Quaternion.Euler(new Vector3(0, 90, (int)(UnityEngine.Random.value*2)*180)));
				
				array_wall_v[i,j].name = "wall_v_" + i + "_" + j;
				}
		}	
	}
	
	/// <summary>
	/// Encloses the grid with one wall per room along each of the four outer edges, using world
	/// coordinates with no offset from this object's position.
	/// </summary>
	void Spawn_borders()
	{
		GameObject new_wall;
		
		for(int i = 0; i < labyrinth_width; i++)
		{
			new_wall = (GameObject) GameObject.Instantiate(wall, new Vector3(i * floor.transform.localScale.x + floor.transform.localScale.x/2, 0, 0), Quaternion.identity);
			new_wall = (GameObject) GameObject.Instantiate(wall, new Vector3(i * floor.transform.localScale.x + floor.transform.localScale.x/2, 0, labyrinth_height * floor.transform.localScale.z), Quaternion.identity);
		}
		for(int i = 0; i < labyrinth_height; i++)
		{
			new_wall = (GameObject) GameObject.Instantiate(wall, new Vector3(0, 0, i * floor.transform.localScale.x + floor.transform.localScale.x/2), Quaternion.Euler(new Vector3(0, 90, 0)));
			new_wall = (GameObject) GameObject.Instantiate(wall, new Vector3(labyrinth_width * floor.transform.localScale.x, 0, i * floor.transform.localScale.x + floor.transform.localScale.x/2), Quaternion.Euler(new Vector3(0, 90, 0)));
		}
	}
	
	/// <summary>
	/// One light per room, 10 units up, at the room's X and Z.
	/// </summary>
	void Spawn_lights()
	{
		GameObject new_light;
				foreach(GameObject floor in array_floor)
				{
					new_light = (GameObject) Instantiate(light, new Vector3(floor.transform.position.x, 10, floor.transform.position.z), Quaternion.identity);
				}
	}
	
	public void Check_player_position()
	{
		int old_i = player_i;
		int old_j = player_j;
		
		// Integer cast truncates the offset into a cell index: with scale 10 an offset of 37 gives
		// room 3.
		player_i = (int)((player.transform.position.x - transform.position.x)/floor.transform.localScale.x);
		player_j = (int)((player.transform.position.z - transform.position.z)/floor.transform.localScale.z);
		
		// The shuffle runs only on the frame the player crosses into another room, not every
		// frame.
		if(player_i != old_i || player_j != old_j)
		{
				Shuffle();
			
				if(jumpr != null) if(jumpr.GetComponent<jumpr_s>().Moves == jumpr_s.moves.on_player_path)jumpr.GetComponent<jumpr_s>().add_new_ppos_to_path();
		}
	}
	
	//Renvoit toutes les murs autour de la salle 'index_i, index_j'
	List<GameObject> walls_around_room(int room_i, int room_j)
	{
		List <GameObject> wall_list = new List<GameObject>();
		
		int i = room_i;
		int j = room_j;
		
		if(i > 0 && array_wall_v[i-1, j] != null && array_wall_v[i-1, j].GetComponent<wall_s>().blocked_closed == false)
		wall_list.Add(array_wall_v[i-1, j]);
		
		if(j > 0 && array_wall_h[i, j-1] != null && array_wall_h[i, j-1].GetComponent<wall_s>().blocked_closed == false)
		wall_list.Add(array_wall_h[i, j-1]);
		
		if(array_wall_v[i, j] != null && array_wall_v[i, j].GetComponent<wall_s>().blocked_closed == false)
		wall_list.Add(array_wall_v[i, j]);
		
		if(array_wall_h[i, j] != null && array_wall_h[i, j].GetComponent<wall_s>().blocked_closed == false)
		wall_list.Add(array_wall_h[i, j]);
			
		return wall_list;
	}
	
	//renvoit la liste des salles adjacentes a index_i, index_j (les salles 1 portes a cote de index_i, index_j)
	List<GameObject> rooms_around_room(int room_i, int room_j)
	{
		List <GameObject> room_list = new List<GameObject>();
		
		int i = room_i;
		int j = room_j;
		
		if(i > 0 && array_floor[i - 1, j] != null)
		room_list.Add(array_floor[i - 1, j]);
		
		if(j > 0 && array_floor[i, j - 1] != null)
		room_list.Add(array_floor[i, j - 1]);
		
		if(i < labyrinth_width - 1 && array_floor[i + 1, j] != null)
		room_list.Add(array_floor[i + 1, j]);
		
		if( j < labyrinth_height - 1  && array_floor[i, j + 1] != null)
		room_list.Add(array_floor[i, j + 1]);
		
		return room_list;
	}

	/// <summary>
	/// Virtual so subclasses can change how walls are reshuffled on each room change.
	/// </summary>
	public virtual void Shuffle()
	{
		Shuffle_wall_array(array_wall_h);
		Shuffle_wall_array(array_wall_v);
	}
	
	void Shuffle_wall_array(GameObject[,] array)
	{
		// A wall is re-rolled to open or closed only when neither of the two grandchildren under
		// its first child is being rendered by any camera and it is not blocked open or closed, so
		// visible walls never change under the player's eyes. The Y rotation is kept and X is
		// reset to 0.
		foreach(GameObject wall in array)
		{
		if(wall != null)
		if(!wall.transform.GetChild(0).transform.GetChild(0).renderer.isVisible && !wall.transform.GetChild(0).transform.GetChild(1).renderer.isVisible)
		if(wall.GetComponent<wall_s>().blocked_open == false && wall.GetComponent<wall_s>().blocked_closed == false)
		{
			wall.transform.rotation = Quaternion.Euler(new Vector3(0, wall.transform.rotation.eulerAngles.y, (int)(UnityEngine.Random.value*2)*180));
		}
		}
	}

	/// <summary>
	/// Forces every wall closed (Z 0), ignoring the blocked flags.
	/// </summary>
	public void close_all(GameObject[,] array)
	{
		foreach(GameObject wall in array)
		{
		if(wall != null)
		wall.transform.rotation = Quaternion.Euler(new Vector3(0, wall.transform.rotation.eulerAngles.y, 0));
		}
	}

	/// <summary>
	/// Forces every wall open (Z 180), ignoring the blocked flags.
	/// </summary>
	public void open_all(GameObject[,] array)
	{
		foreach(GameObject wall in array)
		{
		if(wall != null)
		wall.transform.rotation = Quaternion.Euler(new Vector3(0, wall.transform.rotation.eulerAngles.y, 180));
		}
	}

	/// <summary>
	/// Counts openings around the player's room, not around the given floor, and only acts when
	/// that floor is the player's room.
	/// </summary>
	void Check_if_closed(GameObject floor)
	{
		int floor_i = floor.GetComponent<floor_s>().i;
		int floor_j = floor.GetComponent<floor_s>().j;
		
		int nb_of_openings = 0;
		
		
		foreach(GameObject wall in walls_around_room(player_i, player_j))
		{
			// Rounding makes a stored angle such as 179.99 still count as open.
			if(Mathf.RoundToInt(wall.transform.rotation.eulerAngles.z) == 180)
			{
				nb_of_openings ++;
			}
		}
		
		if(nb_of_openings < min_nb_of_openings)
		{
			if(floor_i == player_i && floor_j == player_j)
			{
				Open_walls_around_player(min_nb_of_openings);
			}
		}
	}

	void Open_walls_around_player(int nb_of_openings_wanted)
	{
		// The first nb_of_openings_wanted positions of the wall list are candidates; a blocked
		// wall still uses up a position. With 2 wanted and [A blocked, B closed, C closed], only B
		// is flagged, and the flag is only set on walls whose Z is exactly 0.
		List<GameObject> wall_list = walls_around_room(player_i, player_j);
		for(int index = 0; index < wall_list.Count; index++)
		{
			if(wall_list[index].GetComponent<wall_s>().blocked_open == false && wall_list[index].GetComponent<wall_s>().blocked_closed == false)
			if(index < nb_of_openings_wanted)
			{
				if(wall_list[index].transform.rotation.eulerAngles.z == 0)wall_list[index].GetComponent<wall_s>().needs_to_open_asap = true;
			}
		}
		Debug.Log("avoided having less than " + min_nb_of_openings + " by opening walls");
	}

	/// <summary>
	/// Flags the first nb_of_walls_to_open walls of the list that are closed; the truncating cast
	/// counts any Z below 1 as closed.
	/// </summary>
	void Open_some_walls(int nb_of_walls_to_open, List<GameObject> list_of_walls_to_choose_from)
	{
		for(int i = 0; i < list_of_walls_to_choose_from.Count; i++)
		{
			if(i < nb_of_walls_to_open)
			{
				if((int)list_of_walls_to_choose_from[i].transform.rotation.eulerAngles.z == 0)list_of_walls_to_choose_from[i].GetComponent<wall_s>().needs_to_open_asap = true;
			}
		}
	}

	/// <summary>
	/// Flags for closing the walls one room beyond the player's neighbours: the vertical walls
	/// between columns i-2/i-1 and i+1/i+2, and the horizontal walls between rows j-2/j-1 and
	/// j+1/j+2, each over the three rows or columns around the player. With width 6 and i=3 these
	/// are wall_v[1,*] and wall_v[4,*]; the bounds checks keep the indices on non-null slots.
	/// </summary>
	void Close_on_distance()
	{
		int i = player_i;
		int j = player_j;
		
		if(i >= 2)
		{
			list_of_distance_walls.Add(array_wall_v[i - 2, j]);
		if(j >= 1) list_of_distance_walls.Add(array_wall_v[i - 2, j - 1]);
		if(j <= labyrinth_height - 2) list_of_distance_walls.Add(array_wall_v[i - 2, j + 1]);
		}
		
		if(i <= labyrinth_width - 3)
		{
			list_of_distance_walls.Add(array_wall_v[i + 1, j]);
		if(j >= 1) list_of_distance_walls.Add(array_wall_v[i + 1, j - 1]);
		if(j <= labyrinth_height - 2) list_of_distance_walls.Add(array_wall_v[i + 1, j + 1]);
		}
		
		if(j >= 2)
		{
			list_of_distance_walls.Add(array_wall_h[i, j - 2]);
		if(i >= 1) list_of_distance_walls.Add(array_wall_h[i - 1, j - 2]);
		if(i <= labyrinth_width - 2) list_of_distance_walls.Add(array_wall_h[i + 1, j - 2]);
		}
		
		if(j <= labyrinth_height - 3)
		{
			list_of_distance_walls.Add(array_wall_h[i, j + 1]);
		if(i >= 1) list_of_distance_walls.Add(array_wall_h[i - 1, j + 1]);
		if(i <= labyrinth_width - 2) list_of_distance_walls.Add(array_wall_h[i + 1, j + 1]);
		}
		//Chaque mur de cette liste doit se fermer
		foreach(GameObject wall in list_of_distance_walls)
		{
			wall.GetComponent<wall_s>().needs_to_close_asap = true;
		}
		
		list_of_distance_walls.Clear();
	}
	
	/// <summary>
	/// Total open walls in both grids, where any non-zero Z counts as open.
	/// </summary>
	int check_total_nb_of_openings()
	{
		int nb_of_openings = 0;
		
		nb_of_openings = check_wall_array(array_wall_h) + check_wall_array(array_wall_v);
		
		return nb_of_openings;
	}

	int check_wall_array(GameObject[,] array)
	{
		int nb_of_openings = 0;
		foreach(GameObject wall in array)
		{
		if(wall != null)
		{
			if(wall.transform.rotation.eulerAngles.z != 0)
			{
				nb_of_openings ++;
			}
		}
		}
		return nb_of_openings;
	}
	
	
	/// <summary>
	/// Closes the chain in progress into the current try's slot before handling the cause; any
	/// active_timer other than "moving", including null, is recorded as thinking. Causes other than
	/// "jumpr" and "reveal" only close the chain.
	/// </summary>
	public void end_play(string cause)
	{

		if(active_timer == "moving")
		{
			Debug.Log("LAST TIMER WAS ----- " + active_timer);
			list_of_move_chains[list_of_move_chains.Count-1].Add(elapsed_movethink);
			list_of_think_chains[list_of_think_chains.Count-1].Add(0);
		}
		else
		{
			Debug.Log("LAST TIMER WAS ----- " + active_timer);
			list_of_move_chains[list_of_move_chains.Count-1].Add(0);
			list_of_think_chains[list_of_think_chains.Count-1].Add(elapsed_movethink);
		}
		elapsed_movethink = 0;
		
		if(cause == "jumpr")
		{
			On_failure();
		}
		if(cause == "reveal")
		{
			Reveal();
		}
	}
	
	public virtual void Reveal()
	{

	}
	
	public void On_failure()
	{
		
	}
	
	/// <summary>
	/// Make_heatmap must run first because it appends the current try, which the play_time sum and
	/// prepare_move_think_chains then include. Setting won stops time tracking in Update and lets
	/// OnGUI draw the stats.
	/// </summary>
	public virtual void On_win()
	{
		
		Make_heatmap();
		
		play_time = 0;
		foreach(int[] attempt in list_of_tries)
		{
			Debug.Log("ESSAI #" + (list_of_tries.IndexOf(attempt) + 1) + " --> time spent moving : " + attempt[0] + ", times spent thinking : " + attempt[1] + ", total time played : " + attempt[2]);
			play_time += attempt[2];
		}
		
		Debug.Log("total play time : " + play_time);
		
		prepare_move_think_chains();
		
		won = true;
		loosecam.camera.orthographicSize = 25;
		loosecam.SetActive(true);
		
	}
	
	/// <summary>
	/// Run once after each win so that a new chain slot is opened for each new try and chain index
	/// i keeps matching try i.
	/// </summary>
	public void Start_next_try()
	{
			won = false;
		failed = false;
		
		elapsed_not_moving = 0;
		elapsed_moving = 0;
		elapsed_movethink = 0;
		last_active_timer = "not_moving";
		active_timer = "not_moving";
		
		loosecam.SetActive(false);
		loosecam.camera.orthographicSize = 36;
		// A fresh grid zeroes every room timer for the new heatmap.
		timer_salles = new float[labyrinth_width,labyrinth_height];
		
		// Rebuilding the floors drops the heatmap colours and the room labels.
		Respawn_floors ();
		
		// Moves the spawn marker far off the grid until the next heatmap puts it back.
		spawn_marker.transform.position = new Vector3 (-200, 0, 0);
		
		if(jumpr_from_start)
		{
			Destroy(jumpr);
			jumpr = (GameObject) Instantiate(jumpr_prefab);
		}	
		list_of_move_chains.Add(new List<float>());
		list_of_think_chains.Add(new List<float>());
	}
	
	/// <summary>
	/// Random.value * (width - 1) is truncated, so the picked column is 0..width-2 except when
	/// Random.value is exactly 1; rows work the same way. A room equal to the win room moves
	/// diagonally toward the grid origin, or away from it on a zero index: win (0,3) gives (1,2).
	/// The avoid room is then handled the same way, and the two first walls of walls_around_room
	/// are forced open, so that list must hold at least two walls.
	/// </summary>
	public void Spawn_player(int win_i, int win_j, int avoid_i, int avoid_j)
	{
		int new_player_i_pos = (int)(UnityEngine.Random.value * (labyrinth_width-1));
		int  new_player_j_pos = (int)(UnityEngine.Random.value * (labyrinth_height-1));
		
		if(new_player_i_pos == win_i && new_player_j_pos == win_j)
		{
			if(win_i > 0)new_player_i_pos = win_i - 1;
			else new_player_i_pos = win_i + 1;
			if(win_j > 0)new_player_j_pos = win_j - 1;
			else new_player_j_pos = win_j + 1;
		}
		
		if(new_player_i_pos == avoid_i && new_player_j_pos == avoid_j)
		{
			if(avoid_i > 0)new_player_i_pos = avoid_i - 1;
			else new_player_i_pos = avoid_i + 1;
			if(avoid_j > 0)new_player_j_pos = avoid_j - 1;
			else new_player_j_pos = avoid_j + 1;
		}
		
		player_i = new_player_i_pos;
		player_j = new_player_j_pos;
		
		
		
		// The player is placed at the room centre and raised by 1 from its current height.
		player.transform.position = new Vector3(array_floor[new_player_i_pos,new_player_j_pos].transform.position.x, player.transform.position.y + 1, array_floor[new_player_i_pos,new_player_j_pos].transform.position.z);
		
		GameObject new_opening = walls_around_room(player_i, player_j)[0];
		GameObject new_opening2 = walls_around_room(player_i, player_j)[1];
		
			new_opening.transform.rotation = Quaternion.Euler(new Vector3(new_opening.transform.rotation.eulerAngles.x,new_opening.transform.rotation.eulerAngles.y, 180));
			new_opening2.transform.rotation = Quaternion.Euler(new Vector3(new_opening2.transform.rotation.eulerAngles.x,new_opening2.transform.rotation.eulerAngles.y, 180));
	}
	
	/// <summary>
	/// Same as the overload above, without an avoided room.
	/// </summary>
	public void Spawn_player(int win_i, int win_j)
	{
		int new_player_i_pos = (int)(UnityEngine.Random.value * (labyrinth_width-1));
		int  new_player_j_pos = (int)(UnityEngine.Random.value * (labyrinth_height-1));
		
		if(new_player_i_pos == win_i && new_player_j_pos == win_j)
		{
			if(win_i > 0)new_player_i_pos = win_i - 1;
			else new_player_i_pos = win_i + 1;
			if(win_j > 0)new_player_j_pos = win_j - 1;
			else new_player_j_pos = win_j + 1;
		}
		
		player_i = new_player_i_pos;
		player_j = new_player_j_pos;
		
		
		
		player.transform.position = new Vector3(array_floor[new_player_i_pos,new_player_j_pos].transform.position.x, player.transform.position.y + 1, array_floor[new_player_i_pos,new_player_j_pos].transform.position.z);
		
		GameObject new_opening = walls_around_room(player_i, player_j)[0];
		GameObject new_opening2 = walls_around_room(player_i, player_j)[1];
		
			new_opening.transform.rotation = Quaternion.Euler(new Vector3(new_opening.transform.rotation.eulerAngles.x,new_opening.transform.rotation.eulerAngles.y, 180));
			new_opening2.transform.rotation = Quaternion.Euler(new Vector3(new_opening2.transform.rotation.eulerAngles.x,new_opening2.transform.rotation.eulerAngles.y, 180));
	}
	
	/// <summary>
	/// Same room choice and placement as Spawn_player, but leaves the walls as they are.
	/// </summary>
	public void Spawn_player_nowalls(int win_i, int win_j)
	{
		int new_player_i_pos = (int)(UnityEngine.Random.value * (labyrinth_width-1));
		int  new_player_j_pos = (int)(UnityEngine.Random.value * (labyrinth_height-1));
		
		if(new_player_i_pos == win_i && new_player_j_pos == win_j)
		{
			if(win_i > 0)new_player_i_pos = win_i - 1;
			else new_player_i_pos = win_i + 1;
			if(win_j > 0)new_player_j_pos = win_j - 1;
			else new_player_j_pos = win_j + 1;
		}
		
		player_i = new_player_i_pos;
		player_j = new_player_j_pos;
		
		
		
		player.transform.position = new Vector3(array_floor[new_player_i_pos,new_player_j_pos].transform.position.x, player.transform.position.y + 1, array_floor[new_player_i_pos,new_player_j_pos].transform.position.z);
			
	}
	
	void Respawn_floors()
	{
		foreach(GameObject floors in array_floor)Destroy(floors);
		foreach(GameObject ceil in array_ceiling)Destroy(ceil);
		// TextMesh entries are null for rooms without a label, hence the check.
		foreach(TextMesh txts in textmesh)if(txts)Destroy(txts.gameObject);
		
		Spawn_floor();
		if(ceiling)Spawn_ceiling();
	}
	
	/// <summary>
	/// Records the current try, then colours each floor from white to red by its share of the
	/// longest room time, and labels every visited room.
	/// </summary>
	void Make_heatmap()
	{
		loosecam.camera.orthographicSize = 25;
		
		int[] attempt = new int[3];//[time moving, time_not_moving, total time]
		// Truncated to whole seconds: 12.7 s moving and 5.9 s thinking give [12, 5, 17].
		attempt[0] = (int)elapsed_moving;
		attempt[1] = (int)elapsed_not_moving;
		attempt[2] = attempt[0] + attempt[1];
		
		list_of_tries.Add(attempt);
		
		
		float baseRed_HMap = 1.0f;
		
		
		float baseGreen_HMap = 0.0f;
		float baseBlue_HMap = 0.0f;
		
		int[] current_attempt = list_of_tries[list_of_tries.Count - 1];//LE PLUS RECENT
		
	
		// Reset the color of every room
		foreach(GameObject floor in array_floor)
		{
			floor.renderer.material.color = Color.white;
		}
		
		{
		foreach(GameObject floor in array_floor)
			{
				int i = floor.GetComponent<floor_s>().i;
				int j = floor.GetComponent<floor_s>().j;
				
				// Red stays 1 and green and blue become 1 - r: with a longest room of 20 s, a 5 s
				// room gets r = 0.25 and colour (1, 0.75, 0.75), the longest room is pure red and
				// unvisited rooms stay white.
				float relative_room_timer = timer_salles[i,j] / longest_time_spent_in_a_room();
				// Share of the try's total whole seconds, so 5 s of a 17 s try is labelled "5s
				// (29%)".
				float relative_total_timer = timer_salles[i,j] * 100 / current_attempt[2];
					spawn_marker.transform.position = array_floor[spawn_location[0], spawn_location[1]].transform.position;

					baseGreen_HMap = 1 - relative_room_timer;
					baseBlue_HMap = baseGreen_HMap;
				floor.renderer.material.color = new Color(baseRed_HMap, baseGreen_HMap, baseBlue_HMap);
				if(timer_salles[i, j] != 0)
				{
					
					textmesh[i,j] = (TextMesh) Instantiate(hm_txt);
					textmesh[i,j].text = ((int)timer_salles[i,j]) + "s (" + ((int)relative_total_timer) + "%)";
					textmesh[i,j].transform.position = new Vector3(array_floor[i,j].transform.position.x - 5, 20, array_floor[i,j].transform.position.z);
					textmesh[i,j].gameObject.SetActive(true);
				}
			}
		}
		
		
		if(ceiling)
		{
					foreach(GameObject ceil in array_ceiling)
					{
						// Moves ceilings to a layer named for the loose camera so the floors stay
						// in view from above.
						ceil.layer = LayerMask.NameToLayer("notvisibleonloosecam");
					} 
		}
		// The file name only varies with the millisecond part of the current time.
		Application.CaptureScreenshot("test_(" + DateTime.Now.Millisecond + ").png");
	}

	/// <summary>
	/// Returns 0 when no room has any time yet.
	/// </summary>
	float longest_time_spent_in_a_room()
	{
		float longest_time_in_a_room = 0;
		
		foreach(float timer in timer_salles)
		{
			if(timer > longest_time_in_a_room)
			{
				longest_time_in_a_room = timer;
			}
		}
		return longest_time_in_a_room;
	}
	
	/// <summary>
	/// Returns 0 when no try has been recorded.
	/// </summary>
	int longest_try_playtime()
	{
		int time = 0;
		
		foreach(int[] temp in list_of_tries)
		{
			if(temp[2] > time)
			{
				time = temp[2];
			}
		}	
		
		return time;
	}
	
	/// <summary>
	/// True only on the frame the state changes, since Track_time copies active_timer into
	/// last_active_timer every frame.
	/// </summary>
	bool player_switched_behaviour()
	{
		if(active_timer != last_active_timer)
		{
			return true;
		}
		else return false;
	}
	
	/// <summary>
	/// For each try, the bar starts at x 100 and each chain gets a width of seconds * 300 / the
	/// try's total, placed right after the previous one. A try of 40 s with chains move 10, think 4
	/// gives widths 75 (orange) and 30 (blue) at x 100 and 175. A 0 in the move list marks a
	/// thinking chain.
	/// </summary>
	void prepare_move_think_chains()
	{
		list_of_chrono_posx.Clear();
		list_of_chrono_width_blu.Clear();
		list_of_chrono_width_orange.Clear();
		for(int i = 0; i < list_of_tries.Count; i++)
		{
			int[] play_try = list_of_tries[i];
			
			float start_width_pos = 100;
			float width_chain = 0;
			
			List<float> current_chron_x_pos = new List<float>();
			List<float> current_chron_width_blu = new List<float>();
			List<float> current_chron_width_orange = new List<float>();
			
			for(int j = 0; j < list_of_move_chains[list_of_tries.IndexOf(play_try)].Count; j++)
			{
				current_chron_x_pos.Add(start_width_pos);
				
				if(list_of_move_chains[list_of_tries.IndexOf(play_try)][j] != 0)
				{
					width_chain = list_of_move_chains[list_of_tries.IndexOf(play_try)][j] * 300 / play_try[2];
					current_chron_width_blu.Add(0);
					current_chron_width_orange.Add(width_chain);	
				}
				
				
				else
				{
					width_chain = list_of_think_chains[list_of_tries.IndexOf(play_try)][j] * 300 / play_try[2];
					
					current_chron_width_blu.Add(width_chain);
					current_chron_width_orange.Add(0);
				}
				
				start_width_pos += width_chain;
			}
			
			list_of_chrono_posx.Add(current_chron_x_pos);
			list_of_chrono_width_blu.Add(current_chron_width_blu);
			list_of_chrono_width_orange.Add(current_chron_width_orange);
		}
	}
	
	/// <summary>
	/// Virtual so subclasses can add keys; releasing M ends the play with the reveal cause.
	/// </summary>
	public virtual void Check_inputs()
	{
		if(Input.GetKeyUp(KeyCode.M))end_play("reveal");
	}
	
	/// <summary>
	/// Only an axis beyond 0.8 in either direction counts as moving; smaller input counts as
	/// thinking.
	/// </summary>
	bool player_is_moving()
	{
		if(Input.GetAxis("Horizontal") > 0.8 || Input.GetAxis("Vertical") > 0.8 || Input.GetAxis("Horizontal") < -0.8 || Input.GetAxis("Vertical") < -0.8)
		{
		return true;
		}
		else return false;
	}
	
	/// <summary>
	/// Each frame adds its deltaTime to exactly one of the two counters, and the previous state is
	/// kept for the switch check.
	/// </summary>
	void Track_time()
	{
		if(player_is_moving())
		{
			last_active_timer = active_timer;
			active_timer = "moving";
			elapsed_moving += Time.deltaTime;
		}
		else
		{
		last_active_timer = active_timer;
		active_timer = "not_moving";
		elapsed_not_moving += Time.deltaTime;
		}
	}

	/// <summary>
	/// Must run after Track_time in the same frame. On a switch the accumulated time belongs to the
	/// state just left; both lists get an entry so their indices stay paired. The current frame's
	/// deltaTime is added after the reset, so it starts the new chain.
	/// </summary>
	private void make_move_think_chain()
	{
	if(player_switched_behaviour())
	{
	if(last_active_timer == "moving" && active_timer == "not_moving")
	{
	list_of_move_chains[list_of_move_chains.Count-1].Add(elapsed_movethink);
	list_of_think_chains[list_of_think_chains.Count-1].Add(0);
	}
	if(last_active_timer == "not_moving" && active_timer == "moving")
	{
	list_of_move_chains[list_of_move_chains.Count-1].Add(0);
	list_of_think_chains[list_of_think_chains.Count-1].Add(elapsed_movethink);
	}
	elapsed_movethink = 0;
	}
	
	elapsed_movethink += Time.deltaTime;
	}
	
	/// <summary>
	/// Turns all walls and floors white, then the given objects red; an object with children is
	/// coloured through its children's renderers instead of its own.
	/// </summary>
	void paint_list(List<GameObject> list)
	{
		//All of the walls and floors are set to white
		foreach(GameObject walls_h in array_wall_h)
		{
			if(walls_h != null)
			{
			for(int i = 0; i < walls_h.transform.childCount; i++)walls_h.transform.GetChild(i).renderer.material.color = Color.white;
			}
		}
		foreach(GameObject walls_v in array_wall_v)
		{
			if(walls_v != null)
			{
			for(int i = 0; i < walls_v.transform.childCount; i++)walls_v.transform.GetChild(i).renderer.material.color = Color.white;
			}
		}
		foreach(GameObject rooms in array_floor)
		{
			rooms.renderer.material.color = Color.white;
		}
		
		foreach(GameObject changed in list)
		{
			if(changed.transform.childCount != 0)
			{
				for(int i = 0; i < changed.transform.childCount; i++)changed.transform.GetChild(i).renderer.material.color = Color.red;
			}
			else changed.renderer.material.color = Color.red;
		}
	}

	
	public virtual void Update () {
	
		// Only runs while the player is strictly inside the grid's X and Z extent, which also
		// keeps player_i and player_j valid indices for timer_salles.
		if(player.transform.position.x > this.transform.position.x && player.transform.position.x < this.transform.position.x + labyrinth_width * floor.transform.localScale.x 
		&& player.transform.position.z > this.transform.position.z && player.transform.position.z < this.transform.position.z + labyrinth_height * floor.transform.localScale.z)
		{
			// Inputs are read even after a win or failure, so the reveal key still works then.
			Check_inputs();
			
			if(!won & !failed)
			{
				// Order matters: Track_time sets the state read by make_move_think_chain, and
				// Check_player_position updates the room before its timer is advanced.
				Track_time();
				Check_player_position();
				timer_salles[player_i, player_j] += Time.deltaTime;
				make_move_think_chain();
			}
		}		
	}
}
