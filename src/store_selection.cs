/*
 * Runs the coin store panel, grouped into categories that each have an item panel, a button, a
 * specs panel and a buy button. Buying takes two steps: a buy_*_pack call records the chosen pack
 * index and shows a confirm button, then the matching btnBuy* method takes the price from the
 * saved coins and adds the items. After a purchase, get_count_of_items reloads the counts, and
 * show_values_function redraws every show_values display. If coins are short, nec_panel opens with
 * this panel as its previous panel. When a tagged Player exists, the store counts as gameplay and
 * pauses time while it is open.
 */
using UnityEngine;

public class store_selection : MonoBehaviour {
	public GameObject nec_panel;
	public GameObject loading_panel;
    public GameObject btnBuyRocket;
    public GameObject btnBuyAirStrike;
    public GameObject btnBuyMedic;
    int buyRocket;
    int buyMedic;
    int buyAirstrike;
	/// <summary>
	/// These four arrays run side by side by category index, so index no in button_item_clicked
	/// picks the same category in each array.
	/// </summary>
	public GameObject[] store_item = new GameObject[3];
	public GameObject[] store_item_button =  new GameObject[3];
	public GameObject[] store_item_specs =  new GameObject[3];
	public GameObject[] store_buy_buttons = new GameObject[3];
    public purchase_meta[] tempRocket;
    public purchase_meta[] tempJets;
    public purchase_meta[] tempMedic;
	// Use this for initialization
	void Start () {
		foreach (GameObject temp in store_item) {
			temp.SetActive(false);
				}
		foreach (GameObject temp in store_item_button) {
			temp.SetActive (false);
				}
		foreach (GameObject temp in store_item_specs) {
			temp.SetActive (false);
				}
		foreach (GameObject temp in store_buy_buttons) {
			temp.SetActive (false);
			}

		store_item [0].SetActive (true);
		// panel_to_active is a field that starts at 0, so the first category's button is the one
		// shown at start.
		store_item_button [panel_to_active].SetActive (true);
		store_item_specs [0].SetActive (true);
		//set the item specs store panel to active

		if(GameObject.FindGameObjectWithTag("Player") != null){
			is_game_play = true;
		}
		get_count_of_items ();

		if (is_game_play) {
			// Stops gameplay while the store is open; OnDisable sets the time scale back to 1.
			Time.timeScale = 0;
		}
	}
	
	/// <summary>
	/// On the first enable this runs before Start, so is_game_play is still false here and Start
	/// does the pausing.
	/// </summary>
	void OnEnable(){
		if (is_game_play) {
			Time.timeScale = 0;
		}
		get_count_of_items ();
	}

	void OnDisable(){
		// Resumes time even when the store was opened from the menu, where nothing was paused.
		Time.timeScale = 1;	
	}
	public GameObject Store_Pannel;
	bool is_game_play = false;
	public void play_btn_pressed(){
		// In gameplay, an ended game moves on to the loading panel, and a running one goes back to
		// prev_panel, which was set through set_prev_panel or prev_panel_store. Outside gameplay
		// it starts loading with argument "1".
		if (is_game_play) {
			if (GameManager.is_game_ended) {
					gameObject.SetActive (false);
					loading_panel.SetActive (true);
					loading_panel.SendMessage ("start_loading_loaded");
				} else {
					prev_panel.SetActive (true);
					gameObject.SetActive (false);
			}
		} else {
				loading_panel.SetActive (true);
				loading_panel.SendMessage ("start_loading", "1");
				gameObject.SetActive (false);
		}
		}


    public void buy_medic_pack(int pack_index)
    {
        btnBuyMedic.SetActive(true);
        buyMedic = pack_index;
    }

    public void btnBuyMedicSpec()
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        // buyMedic comes from the last buy_medic_pack call. For example, with 120 coins and a
        // price of 50, 70 coins are saved and number_of_items is added to the medic total.
        int mCount = tempMedic[buyMedic].number_of_items;
        int mPrice = tempMedic[buyMedic].price;
        if (total_coins >= mPrice)
        {
            total_coins -= mPrice;
            PlayerPrefs.SetInt("total_coins", total_coins);
            total_medi_pack += mCount;
            PlayerPrefs.SetInt("medic_pack_count", total_medi_pack);
            get_count_of_items();
            show_values_function();
        }
        else
        {
            nec_panel.SetActive(true);
            nec_panel.SendMessage("set_prev_panel", gameObject);
        }
    }

	public void buy_air_strike_pack(int pack_index){
        buyAirstrike = pack_index;
        btnBuyAirStrike.SetActive(true);
    }

    public void btnBuyAirstrike()
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        // Air strike packs take their price and size from tempRocket, indexed by buyAirstrike.
        int mCount = tempRocket[buyAirstrike].number_of_items;
        int mPrice = tempRocket[buyAirstrike].price;
        if (total_coins >= mPrice)
        {
            total_coins -= mPrice;
            PlayerPrefs.SetInt("total_coins", total_coins);
            total_air_strike_pack += mCount;
            PlayerPrefs.SetInt("air_strike_count", total_air_strike_pack);
            get_count_of_items();
            show_values_function();
        }
        else
        {
            nec_panel.SetActive(true);
            nec_panel.SendMessage("set_prev_panel", gameObject);
        }
    }
	
	public void buy_rocket_pack(int pack_index){
        buyRocket = pack_index;
        btnBuyRocket.SetActive(true);
	}

    public void btnBuyJetSpec()
    {
        total_coins = PlayerPrefs.GetInt("total_coins");
        // A jet pack always gives 3 air strikes and 2 medic packs; only the price comes from
        // tempJets[buyRocket]. For example, 500 coins at a price of 300 leaves 200.
        int airstrikePackCount = 3;
        int medicPackCount = 2;
        int jetPrice = tempJets[buyRocket].price;
        if (total_coins >= jetPrice)
        {
            total_coins -= jetPrice;
            PlayerPrefs.SetInt("total_coins", total_coins);
            // The amounts are added to the totals loaded by the most recent get_count_of_items
            // call.
            total_air_strike_pack += airstrikePackCount;
            PlayerPrefs.SetInt("air_strike_count", total_air_strike_pack);
            total_medi_pack += medicPackCount;
            PlayerPrefs.SetInt("medic_pack_count", total_medi_pack);
            get_count_of_items();
            show_values_function();
       }
        else
        {
            nec_panel.SetActive(true);
            nec_panel.SendMessage("set_prev_panel", gameObject);
        }
    }

	public void back_pressed(){
		if (GameObject.FindGameObjectWithTag ("custom_banner")!=null) {
			// DontRequireReceiver means no error is raised if the banner has no screen_change
			// handler.
			GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change",SendMessageOptions.DontRequireReceiver);
		}
		if (is_game_play) {
				
			gameObject.SetActive (false);
			foreach (GameObject temp in store_buy_buttons) {
				temp.SetActive (false);
			}
				
		} else {
			foreach (GameObject temp in store_buy_buttons) {
				temp.SetActive (false);
			}
			gameObject.SetActive (false);
		}
	}

	public void openNEC(){
		nec_panel.SetActive (true);
		nec_panel.SendMessage ("set_prev_panel", gameObject);


		foreach (GameObject temp in store_buy_buttons) {
			temp.SetActive (false);
		}
	}

	int total_coins = 0;
	int total_medi_pack = 0;
	int total_air_strike_pack = 0;
	int total_rocket_pack = 0;
	/// <summary>
	/// Loads coins and item counts from PlayerPrefs. During gameplay it also has the scene's
	/// store_item_controller reload its counts and push them to the in-game GUI.
	/// </summary>
	public void get_count_of_items(){
		total_coins = PlayerPrefs.GetInt("total_coins");
		total_medi_pack = PlayerPrefs.GetInt("medic_pack_count");
		total_air_strike_pack = PlayerPrefs.GetInt("air_strike_count");
		total_rocket_pack = PlayerPrefs.GetInt ("rocket_count");
		if (is_game_play) {
			store_item_controller item_control = FindObjectOfType(typeof(store_item_controller)) as store_item_controller;
			item_control.calculate_variable_values();
		}
	}
	
	GameObject prev_panel;
	/// <summary>
	/// Other panels call this through SendMessage, which sets where play_btn_pressed returns to.
	/// </summary>
	public void set_prev_panel(GameObject obj){
		prev_panel = obj;
	}

	public void prev_panel_store(GameObject obj){
		prev_panel = obj;
		this.gameObject.SetActive (false);
		foreach (GameObject temp in store_buy_buttons) {
			temp.SetActive (false);
		}
	}

	public void open_nec_panel(){
		// Does nothing if the panel is already showing; otherwise it also hides the buy buttons.
		if (nec_panel.activeSelf == false) {
			nec_panel.SetActive (true);
			foreach (GameObject temp in store_buy_buttons) {
				temp.SetActive (false);
			}
		}
	}
	
	int panel_to_active = 0;
	/// <summary>
	/// Hides every category and its buy button, then shows panel, button and specs at index no,
	/// which must be a valid index in those arrays.
	/// </summary>
	public void button_item_clicked(int no){
		foreach (GameObject temp in store_item) {
			temp.SetActive(false);
		}
		foreach (GameObject temp in store_item_button) {
			temp.SetActive (false);
			}
		foreach (GameObject temp in store_item_specs) {
			temp.SetActive (false);
		}
		foreach (GameObject temp in store_buy_buttons) {
			temp.SetActive (false);
		}
		store_item_specs [no].SetActive (true);
		store_item [no].SetActive (true);
		store_item_button [no].SetActive (true);
	}



	public void show_values_function(){
			// Finds every show_values component in the scene on each call so all counters redraw.
			show_values[] values_in_scene = (show_values[])	FindObjectsOfType (typeof(show_values));
		foreach (show_values display in values_in_scene) {
			display.show();
			}
	}
}
