/*
 * Runs the coins store panel. On wake it fills the pack labels from inspector arrays and asks the
 * tagged ads object for coin values. Its buy methods forward purchase requests to that object with
 * this panel as the callback. It also gives a one-time 500-coin reward for rating, which is
 * remembered in PlayerPrefs. Closing the panel refreshes the balance and gives the weapon controls
 * back to character selection.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class nec_selection : MonoBehaviour {



   public Sprite not_available_rate_us;
    public GameObject settings_panel;
    public GameObject recieved_coins;
    public GameObject rate_us_in_app_image;
    public GameObject character_selection_panel;
    public GameObject adv_panel;
    public GameObject main_menu_panel;
    public GameObject canvas;

    /// <summary>
    /// Parallel to pack_coins_text_fields by index, so it needs at least as many entries as that
    /// array.
    /// </summary>
    public int[] coins_count;
    
    /// <summary>
    /// Parallel to pack_price_text_fields by index, with the same length rule.
    /// </summary>
    public string[] buy_prices;

    public Text[] pack_coins_text_fields;
    public Text[] pack_price_text_fields;

    GameObject prev_panel;

    GameObject ads_obj;

    int backPressed;
    public GameObject r_U_sure_Panel;
    public Text total_coins_text;



    /// <summary>
    /// Awake has already run the same sprite check and assign_values. Here the ads object is also
    /// looked up again by tag.
    /// </summary>
    void Start () {
        if (PlayerPrefs.GetInt("rate_us_in_app") == 1)
		{
            rate_us_in_app_image.GetComponent<Image>().sprite = not_available_rate_us;
		}

		assign_values ();
		ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");

        // Seeded to 0 only when the key is absent.
        if (!PlayerPrefs.HasKey("first_time_bck"))
        {
            PlayerPrefs.SetInt("first_time_bck", 0);
        }
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Closing the special offer only opens a confirmation panel. Special_Yes and Special_No both
    /// just hide it.
    /// </summary>
    public void Specia_Offer_Close_Btn()
    {
        r_U_sure_Panel.SetActive(true);
        
    }

    public void Special_Yes()
    {        
        r_U_sure_Panel.SetActive(false);
    }

    public void Special_No()
    {
        r_U_sure_Panel.SetActive(false);
    }


    void Awake()
    {
        if (PlayerPrefs.GetInt("rate_us_in_app") == 1)
        {
            rate_us_in_app_image.GetComponent<Image>().sprite = not_available_rate_us;
        }
        assign_values();
    }

    public void show_total_coins()
    {
        total_coins_text.text = PlayerPrefs.GetInt("total_coins", 0).ToString();

    }

    /// <summary>
    /// The balance label is refreshed before the panel closes. Weapon controls are re-enabled only
    /// when character selection is active and the settings panel is not, which matches
    /// main_menu_1.nec_open disabling them.
    /// </summary>
    public void ok_pressed()
	{
		show_total_coins ();
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }

        if ((character_selection_panel.activeInHierarchy) && (!settings_panel.activeInHierarchy))
        {
            character_selection_panel.SendMessage("make_weapon_enable");
        }

        this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Calls show on every show_values component found in the scene.
	/// </summary>
	void show_val()
	{
        show_values[] si = GameObject.FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values s in si)
        {
            s.show();
        }
	}

	public void set_prev_panel(GameObject setter_obj)
	{
		prev_panel = setter_obj;
	}


	/// <summary>
	/// The ads object is looked up lazily, in case it was missing at start. get_callback_gameobject
	/// is sent before the buy message so results come back to this panel. The other pack methods
	/// differ only in the pack number.
	/// </summary>
	public void buy_coins_pack_one()
	{
		Debug.Log ("pack one");

		if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj"); 
		}
		if (ads_obj != null) {
			ads_obj.SendMessage ("get_callback_gameobject", this.gameObject);
			ads_obj.SendMessage ("buy_cash_pack_1");
		}

	}

	public void buy_coins_pack_two()
	{
		Debug.Log ("pack two");

		if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj"); 
		}
		if (ads_obj != null) {
			ads_obj.SendMessage ("get_callback_gameobject", this.gameObject);
			ads_obj.SendMessage ("buy_cash_pack_2");
		}
	}

	public void buy_coins_pack_three()
	{
		Debug.Log ("pack three");

		if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj"); 
		}
		if (ads_obj != null) {
			ads_obj.SendMessage ("get_callback_gameobject", this.gameObject);
			ads_obj.SendMessage ("buy_cash_pack_3");
		}
	}

	public void buy_coins_pack_fourth()
	{
		Debug.Log ("pack fourth");

		if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj"); 
		}
		if (ads_obj != null) {
			ads_obj.SendMessage ("get_callback_gameobject", this.gameObject);
			ads_obj.SendMessage ("buy_cash_pack_4");
		}
	}


    public void buy_coins_pack_fifth()
    {
        Debug.Log("pack fifth");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_5");
        }
    }


    public void buy_coins_pack_sixth()
    {
        Debug.Log("pack sixth");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_6");
        }
    }

    public void buy_coins_pack_seventh()
    {
        Debug.Log("pack seventh");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_7");
        }
    }

    public void buy_coins_pack_eighth()
    {
        Debug.Log("pack eighth");

        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_8");
        }
    }

    /// <summary>
    /// Each label gets the entry with the same index. For example, coins_count[2] goes to
    /// pack_coins_text_fields[2].
    /// </summary>
    public void assign_values()
	{
        for (int i = 0; i < pack_coins_text_fields.Length; i++)
        {
            pack_coins_text_fields[i].text = coins_count[i].ToString();
        }

        for (int i = 0; i < pack_price_text_fields.Length; i++)
        {
            pack_price_text_fields[i].text = buy_prices[i];
        }

        if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj"); 
		}

		if (ads_obj != null) {
			ads_obj.SendMessage ("get_values_of_coins");
        }
	}

	/// <summary>
	/// The reward is granted once. The "rate_us_in_app" flag is set first, so later calls return
	/// early. The 500 coins are added to the saved total, and the canvas is asked to refresh its
	/// coin label.
	/// </summary>
	public void in_app_rate_us()
	{
		if (PlayerPrefs.GetInt ("rate_us_in_app") == 1) {
			return;
		}

		PlayerPrefs.SetInt ("rate_us_in_app", 1);
        rate_us_in_app_image.GetComponent<Image>().sprite = not_available_rate_us;
		recieved_coins.SetActive (true);
		int saved_coins = PlayerPrefs.GetInt ("total_coins");
		saved_coins = saved_coins + 500;
		PlayerPrefs.SetInt("total_coins", saved_coins);
		canvas.SendMessage ("update_coins");
	}

	public void recived_btn_ok()
	{
		recieved_coins.SetActive (false);
	}



    public void offer_complete_special()
    {
    }
}
