/*
 * Tracks the in-game air strike, medic pack and shield counts saved in PlayerPrefs and shows them
 * on the IngameGui tagged "Ingamegui". Spending an air strike drops the gernade prefab at the
 * player's position. Using a medic pack sends restore_health to the player. Each use saves the
 * lowered count back to PlayerPrefs so it lasts between sessions, then refreshes the GUI.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour {
	GameObject player;
	IngameGui gui_script;
	public int air_strike_count = 0;
	bool can_bombar;
	int medic_pack_count = 0;
	int shield_count = 0;
	int rocket_count = 0;
	public GameObject jet;
	public GameObject gernade;

	void Awake(){
		set_player_prefs ();
	}

	// Use this for initialization
	void Start () {
		calculate_variable_values ();
		gui_script = GameObject.FindGameObjectWithTag ("Ingamegui").GetComponent<IngameGui> ();
		set_gui_values ();
		can_bombar = true;
		if (GameObject.FindGameObjectWithTag ("Player")) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}
	}

	public void set_player_prefs(){
	}
	
	public void calculate_variable_values(){
		air_strike_count = PlayerPrefs.GetInt ("air_strike_count");
		medic_pack_count = PlayerPrefs.GetInt ("medic_pack_count");
		shield_count = PlayerPrefs.GetInt ("shield_count");
		if (gui_script != null) {//insures gui_script is not null ... because this func is called in ready func .. and enable..
			set_gui_values();
		}
	}

	public void set_gui_values(){
		gui_script.set_items_gui_values (air_strike_count,medic_pack_count,shield_count,rocket_count);
	}

	public void bombard_enemies(){
		if(air_strike_count > 0){
			consume_air_strike();
			Instantiate (gernade, player.transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// The count never goes below zero, and the GUI is refreshed even when nothing was spent.
	/// </summary>
	public void consume_air_strike(){
		if (air_strike_count > 0) {
			air_strike_count = air_strike_count-1;
			PlayerPrefs.SetInt("air_strike_count", air_strike_count);
		}
		set_gui_values ();
	}
	
	public void use_medic_kit(){
		// Nothing is used up unless a player object was found in Start and at least one pack
		// remains.
		if(player !=null && medic_pack_count >0){
			player.SendMessage("restore_health");
			medic_pack_count = medic_pack_count-1;
			PlayerPrefs.SetInt("medic_pack_count", medic_pack_count);
			set_gui_values();
		}
	}

	public void consume_rocket(){
		
	}
}
