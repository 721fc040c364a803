/*
 * Runs the weapon-selection screen, showing one gun at a time and letting the player step through
 * weapons 1 to 4. It buys the shown weapon with coins stored in PlayerPrefs and passes the chosen
 * number to game_data. Index 0 of guns is left out of the selection loops, so weapon numbers start
 * at 1. Each time the panel is enabled it refreshes the coin label, shows the saved weapon and
 * writes that number back. Next and Back both return to the main menu, but only Next saves the
 * weapon shown, and unlock-all purchases are requested through ads_obj.
 */
using UnityEngine;
using UnityEngine.UI;

public class New_Weapon_Selection : MonoBehaviour {

	public static bool is_weapon_selection = false;
	public GameObject[] Weapons;
	private int current_Weapon;

	public GameObject[] guns;
	public Text total_coins_text;
	public GameObject not_enough_coinobj;
	public GameObject level_sel_panel;
	public GameObject loading_panel,main_menu_panel;
	public GameObject unlock_All_Btn,unlock_All_Btn_Special_Offer;
	Weapon_Selection_Env weapon_env;
	/// <summary>
	/// Highest weapon number. Next and prev wrap between 1 and this value, and the unlock-all loops
	/// set flags for 0 through it.
	/// </summary>
	int total_Weapons = 4;
	bool is_Baught_all;
	GameObject ads_obj;
	bool Once;
	public static bool show_Offer;
	// Use this for initialization
	void OnEnable () {
		
		show_total_coins ();
		activate_weapon ();
		// Runs after activate_weapon, so a fallback from an out-of-range saved number is stored
		// back into game_data.
		set_game_data_values ();

	}

	void Start () {
		// Found in Start, which runs after the first OnEnable. unlock_All and
		// unlock_All_Special_Offer do nothing while this is null.
		ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void activate_weapon() {
	
		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();

		int get_value = game_data.Instance.get_ist_weapon_no ();



		for (int i = 1; i < guns.Length; i++) {

			// The second test lets index 1 stand in for an out-of-range saved number. With 5 guns
			// and a saved 7, the pass at i = 1 resets get_value to 1 and shows gun 1, and indices
			// 2 to 4 are switched off. A saved 0 matches no index, so every gun from 1 up goes off
			// and current_Weapon becomes 0.
			if (i == get_value || (i == 1 && get_value >= guns.Length)) {

				if (get_value < guns.Length) {
					guns [get_value].SetActive (true);
					weapon_env.make_charater_on (get_value);
				} else {
					get_value = 1;
					guns [get_value].SetActive (true);
					weapon_env.make_charater_on (get_value);
					Debug.Log ("guns number is wrongly selected");
				}
				
			}else{
				guns [i].SetActive (false);


			}


		}

		current_Weapon = get_value;
	}

	public void disable_all() {
		
		for (int i = 1; i < guns.Length; i++) {

			if (guns [i] != null) {
				guns [i].SetActive (false);
			}


		}
	}


	public void next_character_btn_click() {

		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();

		// Wraps from 4 to 1 here and from 1 to 4 in prev_character_btn_click. These buttons only
		// preview and do not read the Weapons_unlocked_ flags.
		guns [current_Weapon].SetActive (false);
		current_Weapon++;
		if (current_Weapon > total_Weapons) {

			current_Weapon = 1;
		}


		guns [current_Weapon].SetActive (true);
		weapon_env.make_charater_on (current_Weapon);
	}

	public void prev_character_btn_click() {

		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();

		guns [current_Weapon].SetActive (false);
		current_Weapon--;
		if (current_Weapon <= 0) {

			current_Weapon = total_Weapons;
		}


		guns [current_Weapon].SetActive (true);
		weapon_env.make_charater_on (current_Weapon);
	}


	public void show_total_coins () {



		total_coins_text.text = PlayerPrefs.GetInt ("total_coins", 0).ToString ();

	}

	public void buy_character(Text coins_req) {
		
		if (tut_manager_for_main_menu.is_tut_running) {

			GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("Just_Hide_CharacterSelection_Unlocked");
			show_Offer = true;
		}
		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();
		int total_coins = PlayerPrefs.GetInt ("total_coins", 0);
		// The price is read from the label's text, so it must hold a plain integer, or int.Parse
		// throws before any coins change.
		int cost_to_pay = int.Parse (coins_req.text);

		if (total_coins >= cost_to_pay) {

			// The chosen number is saved first so that activate_weapon, which reads it back, shows
			// the bought gun. Coins are deducted only after that.
			PlayerPrefs.SetInt ("Weapons_unlocked_" + current_Weapon, 1);

			game_data.Instance.set_ist_weapon_no (current_Weapon);
			disable_all ();
			activate_weapon ();

			total_coins = total_coins - cost_to_pay;

			PlayerPrefs.SetInt ("total_coins", total_coins);
			show_total_coins ();
		} else {

			// Without an assigned not_enough_coinobj, a failed purchase has no visible effect.
			if (not_enough_coinobj != null) {

				not_enough_coinobj.SetActive (true);
				weapon_env.make_charater_on (current_Weapon);
				weapon_env.make_allcharater_off ();
			}
		}


	}

	public void set_game_data_values() {

		game_data.Instance.set_ist_weapon_no (current_Weapon);

	}

	public void next_pressed() {

		if (GameObject.FindGameObjectWithTag ("custom_banner") != null) {
			// DontRequireReceiver allows the banner to lack screen_change. The tutorial message
			// below is sent without that option.
			GameObject.FindGameObjectWithTag ("custom_banner").SendMessage ("screen_change", SendMessageOptions.DontRequireReceiver);
		}

		if (tut_manager_for_main_menu.is_tut_running) {

			GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("Character_Selection_Play_Pressed");
		}
	

		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();
		// Saving here records the weapon being shown. back_pressed skips this step, so the stored
		// choice stays as it was.
		set_game_data_values ();
		gameObject.SetActive (false);
		weapon_env.make_allcharater_off ();
		main_menu_panel.SetActive (true);


	}

	public void back_pressed() {

		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();
		gameObject.SetActive (false);
		weapon_env.make_allcharater_off ();
		main_menu_panel.SetActive (true);
	}

	public void rate_us_pressed() {

	}

	public void open_store() {

	}

	public void make_weapon_enable() {
		// Uses the Weapons array rather than guns, and relies on weapon_env as last looked up by
		// another method.
		Weapons [current_Weapon].SetActive (true);
		weapon_env.make_charater_on (current_Weapon);
	}

	public void make_weapon_disable() {
		Weapons[current_Weapon].SetActive (false);

	}

	public void unlock_All() {

		if (ads_obj != null) {

			ads_obj.SendMessage ("get_callback_gameobject", gameObject);
			ads_obj.SendMessage ("buy_unlock_all_characters");
		}


	}

	public void purchased_complete_unlock_characters() {

		unlock_All_Btn.SetActive (false);

		// Sets flags for weapon numbers 0 through 4 inclusive, which is five keys. It then
		// re-shows the saved weapon, and Buy_All records the purchase.
		for (int i = 0; i <= total_Weapons; i++) {

			PlayerPrefs.SetInt ("Weapons_unlocked_"+i.ToString(), 1);

		}
		disable_all ();
		activate_weapon ();
		game_data.Instance.set_ist_weapon_no (current_Weapon);
		PlayerPrefs.SetInt ("Buy_All", 1);

	}

	public void unlock_All_Special_Offer() {

		if (ads_obj != null) {

			ads_obj.SendMessage ("get_callback_gameobject", gameObject);
			ads_obj.SendMessage ("buy_unlock_all_characters_special");
		}


	}

	public void purchased_complete_unlock_characters_special_offer() {

		unlock_All_Btn_Special_Offer.SetActive (false);


		for (int i = 0; i <= total_Weapons; i++) {

			PlayerPrefs.SetInt ("Weapons_unlocked_"+i.ToString(), 1);
		}

		disable_all ();
		activate_weapon ();
		game_data.Instance.set_ist_weapon_no (current_Weapon);
		// The special offer sets both Buy_All_Special and Buy_All.
		PlayerPrefs.SetInt ("Buy_All_Special", 1);
		PlayerPrefs.SetInt ("Buy_All", 1);

	}

	public void ShowWeapon(int num){
		// Unlike the other loops this one starts at 0, so gun 0 is switched off too. num becomes
		// current_Weapon exactly as given.
		for (int i = 0; i < guns.Length; i++) {
			guns [i].SetActive (false);
		}
		weapon_env = GameObject.FindGameObjectWithTag ("Weapon").GetComponent<Weapon_Selection_Env> ();
		guns [current_Weapon].SetActive (false);

		guns [num].SetActive (true);
		current_Weapon = num;
		weapon_env.make_charater_on (current_Weapon);
	}
}
