/*
 * Runs the in-level HUD and the end-of-level screens of a Unity scene. Each frame it counts
 * elapsed play time, drains the cooldown fill bars for a paid life, a magic ability and a
 * hurricane ability, and counts result numbers up on the success screen. game_ended hands a win to
 * calculate_scores, which writes coins, level progress and rank points to PlayerPrefs and then
 * starts the coroutines that animate the counters and recompute rank. Scene buttons call the
 * public methods to pause, load scenes through loading_panel, open the store and toggle audio
 * flags. Many calls find objects by tag and use SendMessage, so those tagged objects must exist
 * when the matching method runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IngameGui : MonoBehaviour {

    public GameObject[] btns;

    public static int ads_counter;
    public GameObject InGame_Tutorials;
    /// <summary>
    /// Running rank point total, read from and written back to the "rank_value" key in
    /// calculate_scores.
    /// </summary>
    int level_rank_reward;
    public GameObject store_panel;
    public GameObject Nec_Panel;
    public GameObject ingame_panel, joyPad, handle, level_fail_panel, level_success_panel, loading_panel,
        pause_panel, rate_us_panel, share_us_panel, want_to_rate, doubled_panel, share_added_coins, help_panel;
    public GameObject controls;
    public GameObject[] ingame_btn;
    public GameObject touch_joystick, handle_of_joystick;
    public Text game_end_total_coins, game_end_total_time, game_end_enemies_killed, double_coins_text;
    /// <summary>
    /// Despite its name, this counts elapsed seconds upward from 0. Awake resets it and Update adds
    /// to it until the level ends.
    /// </summary>
    public float time_remain;
    public Text time_remain_text;
    /// <summary>
    /// Static, so it keeps its value across scene reloads. check_is_heyzap_avail increments it on
    /// every call, and its odd values gate the share prompt.
    /// </summary>
    public static int rate_us_iterator = 1;

    private int total_coins;

    /// <summary>
    /// Win flag passed to game_ended. calculate_scores branches on it.
    /// </summary>
    private bool game_status;
    private int level_no;
    private GameObject ads_obj;
    private bool should_show_rate_us = false;
    private bool once = false;
    /// <summary>
    /// Once set, it stops the clock in Update and update_time_gui.
    /// </summary>
    private bool game_ended_bool;
    private float time_taken_to_com_level;
    private GameManager game_manager_script;
    private int enemies_killed;
    /// <summary>
    /// Coins shown on the success screen. reward_video_add_coins doubles it.
    /// </summary>
    private int level_coins;

    private int characterNum;
    public Image HeroPotrait;
    public Image BossPotrait;
    public Image HeroImage;
    public GameObject AudioVoiceOvers;


    public Sprite[] Hero_Images;
    public Sprite[] Boss_Images;

    public Text HeroNameText;
    public Image level_Fill_Image;
    private float level_Bar_Value = 0.50f;

    public Text bullets;

    public Text air_strike_count, medi_kit_count;

    public int total_level_rockets;
    [HideInInspector]

    public int rocket_remaining;


    /// <summary>
    /// Kill counter animation. SetNumbers records the start and target, Calculateafter sets Add_Now
    /// after one second, and Update then steps CurrentNum by 1 per frame until it reaches
    /// DesiredNum.
    /// </summary>
    float DesiredNum, CurrentNum, InitialNum;
    /// <summary>
    /// Coin counterpart of the values above, started by SetNumbersforCoin after a three second
    /// delay.
    /// </summary>
    float DesiredCC, CurrentCC, InitialCC;
    bool Add_Coins_Now;
    public GameObject coinsJ;
    public GameObject coinsField;
    bool Add_Now;
    int Episode_Num;
    float animation_time = 1400.0f;

    public GameObject get_A_Life;
    public Image life_Content;
    bool is_Waiting;
    bool once_new_Life;
    /// <summary>
    /// Seconds for the paid life bar to drain from 1 to 0. Update subtracts deltaTime / 5 each
    /// frame.
    /// </summary>
    float waitTime_For_Paid_Life = 5.00f; 

    public Image Magic_Refresh_Content;
    public Text magic_Time_Remain;
    bool is_Waiting_For_Magic;
    bool once_Magic;
    /// <summary>
    /// Length of the magic cooldown, and the start value of the whole-second countdown shown in
    /// magic_Time_Remain.
    /// </summary>
    float waitTime_For_Magic = 15.0f;
    /// <summary>
    /// Whole-second countdown decremented by CountTime and displayed while the magic cooldown runs.
    /// </summary>
    float time_Remaining;


    ///------Hurricane-----//
    public Image Hurricane_Refresh_Content;

    bool is_Waiting_For_Hurricane;
    bool once_Hurricane;
    /// <summary>
    /// Length of the hurricane cooldown bar, in seconds.
    /// </summary>
    float waitTime_For_Hurricane = 7.00f;
    float time_Remaining_Hurricane;

    bool isMusicMute;
    public bool isSoundMute;

    int total_air_strikes;
    int total_shields;
    int total_medic_packs;
    int total_rocket_pack;
    store_item_controller store_controller;
    int shield_value;
    store store_script;
    int last_saved_missile_count;//these rockets will be collected in cash count
    int store_random_help_index;
    GameManager manager_script;

    bool loading;

    /// <summary>
    /// Static flag set by home_btn_pressed. Nothing in this class resets it, so it stays true in
    /// later scenes.
    /// </summary>
    public static bool home_Btn;

    void Start() {
        store_script = gameObject.GetComponent<store>();
        // Start needs a store and a GameManager component on this object and an object tagged
        // "store_item_controller". Otherwise these lookups fail.
        store_controller = GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
        last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
        manager_script = gameObject.GetComponent<GameManager>();

        // Tutorials are visible from the start. A failed level hides them again.
        InGame_Tutorials.SetActive(true);

        Add_Now = false;
        Add_Coins_Now = false;

        // The magic countdown starts full, and its text stays blank until Refresh_Magic starts a
        // cooldown.
        time_Remaining = waitTime_For_Magic;
        magic_Time_Remain.text = string.Empty;


        time_Remaining_Hurricane = waitTime_For_Hurricane;
        

        level_Bar_Value = 0.00f;//start the level bar from here
        EnemyAI.Death_Count_For_Bar = 0;//relevant enemy death when level is being reload

        game_manager_script = GameObject.FindGameObjectWithTag("Ingamegui").GetComponent<GameManager>();

        // Awake runs before Start, so this assignment replaces the value Awake read from
        // get_level_no(). This level_no field is what next_btn_pressed and calculate_scores use.
        level_no = game_data.Instance.level_no;//level_number
        game_ended_bool = false;

        total_coins = PlayerPrefs.GetInt("total_coins");

        // The ads object is optional. show_ads skips when it is null, and no_ads retries the
        // lookup.
        if (GameObject.FindGameObjectWithTag("ads_obj") != null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }


        // Character numbers 1 to 4 select Hero_Images[0] to [3] and a fixed name. Any other value
        // leaves the sprites and name text as the scene set them. Character 4 requires at least
        // four sprites in Hero_Images.
        characterNum = game_data.Instance.get_ist_character_no();
        
        if (characterNum == 1) {

            HeroPotrait.sprite = Hero_Images[0];
            HeroImage.sprite = Hero_Images[0];
            HeroNameText.text = "Peter";

        }
        else if (characterNum == 2) {

            
            HeroPotrait.sprite = Hero_Images[1];
            HeroImage.sprite = Hero_Images[1];
            HeroNameText.text = "John";
        }
        else if (characterNum == 3) {

            HeroPotrait.sprite = Hero_Images[2];
            HeroImage.sprite = Hero_Images[2];
            HeroNameText.text = "Robert";
        }
        else if (characterNum == 4) {

            HeroPotrait.sprite = Hero_Images[3];
            HeroImage.sprite = Hero_Images[3];
            HeroNameText.text = "Spidiie";
        }

        // A stored "yes" means muted. Any other stored value, or no key at all, means not muted.
        // The toggles below write the same convention.
        if (PlayerPrefs.GetString("Music") == "yes") {

            isMusicMute = true;

        }
        else {
            isMusicMute = false;
        }

        if (PlayerPrefs.GetString("Sound") == "yes") {

            isSoundMute = true;

        }
        else {
            isSoundMute = false;

        }

    }


    //**************        Update() Method Start           ***********
    void Update() {

        // Time.deltaTime is scaled time, so the clock also stops while Time.timeScale is 0 during
        // the pause and help screens.
        if (!game_ended_bool) {
            time_remain += Time.deltaTime;
            update_time_gui();
        }

        if (is_Waiting) {

            // Each active wait drains its fill image linearly. At 60 fps with a 5 s wait, each
            // frame removes about 1/300 of the bar, so it empties after about 5 seconds.
            // Image.fillAmount is clamped to 0..1, which is what lets the exact == 0 checks below
            // succeed.
            life_Content.fillAmount -= (1.0f / waitTime_For_Paid_Life) * Time.deltaTime;
        }

        if (is_Waiting_For_Magic) {

            Magic_Refresh_Content.fillAmount -= (1.0f / waitTime_For_Magic) * Time.deltaTime;
            // Shows the whole-second count kept by CountTime, not the fill amount.
            magic_Time_Remain.text = string.Empty + time_Remaining;
        }


        if (is_Waiting_For_Hurricane) {

            Hurricane_Refresh_Content.fillAmount -= (1.0f / waitTime_For_Hurricane) * Time.deltaTime;
        }

        // once_new_Life makes this fire once per drain, until get_Paid_Life clears it. If the bar
        // empties before a life is bought, the Player object is told to show the fail panel.
        if (life_Content.fillAmount == 0 && !once_new_Life) {
           
            once_new_Life = true;
            is_Waiting = false;
            get_A_Life.SetActive(false);

            GameObject.FindGameObjectWithTag("Player").SendMessage("Show_Level_Fail_Panel");

        }


        // When the magic bar empties, the image is made fully transparent, stops catching clicks
        // and its text is cleared. Refresh_Magic restores all three.
        if (Magic_Refresh_Content.fillAmount == 0 && !once_Magic) {
            once_Magic = true;
            is_Waiting_For_Magic = false;
            Magic_Refresh_Content.color = new Color(Magic_Refresh_Content.color.r, Magic_Refresh_Content.color.g, Magic_Refresh_Content.color.b, 0.0f);
            Magic_Refresh_Content.raycastTarget = false;

            magic_Time_Remain.text = string.Empty;
           
        }

        // Same ending for the hurricane bar. Refresh_Hurricane restores it.
        if (Hurricane_Refresh_Content.fillAmount == 0 && !once_Hurricane) {

            once_Hurricane = true;
            is_Waiting_For_Hurricane = false;
            Hurricane_Refresh_Content.color = new Color(Hurricane_Refresh_Content.color.r, Hurricane_Refresh_Content.color.g, Hurricane_Refresh_Content.color.b, 0.0f);
            Hurricane_Refresh_Content.raycastTarget = false;

            

        }

        if (Add_Now == true) {

            // The count advances one per frame and plays a coin sound on each step. For example,
            // with Initial 0 and Desired 12 the text shows 1 through 12 over 12 frames, then stops
            // because CurrentNum equals DesiredNum. A target not above the start value never
            // animates.
            if (CurrentNum != DesiredNum && InitialNum < DesiredNum)
            {
                CurrentNum = CurrentNum + 1;
                if (CurrentNum >= DesiredNum)
                {
                    CurrentNum = DesiredNum;
                }

                game_end_enemies_killed.text = CurrentNum.ToString("0");
                GameObject.FindGameObjectWithTag("ingamemusic").SendMessage("play_coin_sound");
            }
            // The coins field is enabled on every frame once Add_Now is set.
            coinsField.SetActive(true);

        }

        if (Add_Coins_Now == true)
        {
            // Same stepping rule as the kill counter, applied to the coin total text.
            if (CurrentCC != DesiredCC && InitialCC < DesiredCC)
            {
                CurrentCC = CurrentCC + 1;
                if (CurrentCC >= DesiredCC)
                {
                    CurrentCC = DesiredCC;
                }

                game_end_total_coins.text = CurrentCC.ToString("0");
                GameObject.FindGameObjectWithTag("ingamemusic").SendMessage("play_coin_sound");
            }
           
        }

        
    }
    //**************        Update() Method END            ***********

    void Awake() {

        // Awake runs before any Start, so the clock is already at zero and running before the
        // first Update.
        level_no = game_data.Instance.get_level_no();
        game_ended_bool = false;
        time_taken_to_com_level = 0;
        time_remain = 0;


    }


    /// <summary>
    /// The loading panel must be activated before it receives start_loading_loaded, because
    /// SendMessage does not reach inactive objects.
    /// </summary>
    public void restart_btn_pressed() {

        level_Bar_Value = 0.00f;//start the level bar from here
        loading_panel.SetActive(true);
        loading_panel.SendMessage("start_loading_loaded");
    }

    /// <summary>
    /// Sets static flags that the main menu reads. Time scale goes back to 1 in case the game was
    /// paused with timeScale 0.
    /// </summary>
    public void home_btn_pressed() {

        home_Btn = true;
        loading_panel.SetActive(true);
        main_menu_1.coming_from_inner_scene = true;
        main_menu_1.skip_splash = true;
        loading_panel.SendMessage("start_loading", "main_menu");
        Time.timeScale = 1f;
    }

    public void next_btn_pressed() {

            // Advances to the next level and stores it in game_data before the main menu scene
            // loads. When the new number is 22, skip_splash is also set before loading.
            level_no = level_no + 1;

        if (level_no == 22)
        {
            loading_panel.SetActive(true);
            main_menu_1.skip_splash = true;
            loading_panel.SendMessage("start_loading", "main_menu");
        }
        
        main_menu_1.coming_from_inner_scene = true;
        game_data.Instance.level_no = level_no;

        loading_panel.SetActive(true);
        loading_panel.SendMessage("start_loading", "main_menu");

        
    }

    /// <summary>
    /// Also sets GameManager's static is_game_ended so other scripts see the end. A loss shows the
    /// fail panel directly and writes nothing to PlayerPrefs.
    /// </summary>
    public void game_ended(bool status) {

        game_ended_bool = true;
        GameManager.is_game_ended = true;
        game_status = status;
        if (status) {
            AudioVoiceOvers.SetActive(false);

            calculate_scores();
        }
        else {
            InGame_Tutorials.SetActive(false);
            level_fail_panel.SetActive(true);
            AudioVoiceOvers.SetActive(false);

        }
    }

    public void calculate_scores() {
        // Marks that at least one level has been finished.
        if (PlayerPrefs.GetInt("first_time") == 0) {
            PlayerPrefs.SetInt("first_time", 1);
        }

        
        total_coins = PlayerPrefs.GetInt("total_coins");
        enemies_killed = GameManager.total_enemies_killed;
        float y = time_remain / 10f;

        int bonus_coins = 0;

        if (enemies_killed >= y) {

            bonus_coins = enemies_killed * 2;
        }
        else {

            //how much extra coins give here
            bonus_coins = enemies_killed * 2;
        }

        // Adds 2 coins per kill to whatever level_coins already holds.
        level_coins = (level_coins + bonus_coins);

        if (game_status) {
            int current_level = game_data.Instance.get_level_no();

            // Progress advances only when this level is at or beyond the furthest unlocked level.
            // Replaying an earlier level keeps progress unchanged. On this path level_coins is set
            // to exactly 2 per kill, so 7 kills give 14 coins.
            if (level_no>=current_level)
            {
                level_coins = enemies_killed * 2;

                current_level++;
              
                game_data.Instance.set_level_no(current_level);

            }
            
            total_coins = total_coins + level_coins;

            PlayerPrefs.SetInt("total_coins", total_coins);

            // adding the rank stuff

            level_rank_reward = PlayerPrefs.GetInt("rank_value");
            // Rank points per win are level_no * 2 + 2. For example, level 3 adds 8.
            level_rank_reward = level_rank_reward + ((level_no * 2) + 2);
            PlayerPrefs.SetInt("rank_value", level_rank_reward);

            // check_for_rank reads the rank_value saved just above, after a 0.4 s delay.
            StartCoroutine(check_for_rank());

            ingame_panel.SetActive(false);
            joyPad.SetActive(false);
            handle.SetActive(false);
            pause_panel.SetActive(false);
            level_success_panel.SetActive(true);
            // The coin counter starts after 3 s and the kill counter after 1 s, so the coins count
            // up last.
            SetNumbersforCoin(level_coins);

            // Formats as mm:ss. For example, 125.7 s shows 02:05.
            game_end_total_time.text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(time_remain / 60), Mathf.FloorToInt(time_remain) % 60);
            SetNumbers(enemies_killed);
        }
        else {
            InGame_Tutorials.SetActive(false);
            ingame_panel.SetActive(false);
            joyPad.SetActive(false);
            handle.SetActive(false);
            pause_panel.SetActive(false);
            level_fail_panel.SetActive(true);
        }
    }



    public void show_ads() {
        if (ads_obj != null) {
            ads_obj.SendMessage("start_ad");
        }
    }

    /// <summary>
    /// Picks the end-of-level prompt. The rate panel shows until rate has been pressed once. After
    /// that, the share panel shows on calls that leave the iterator odd (3, 5, and so on from its
    /// start of 1) while share_us_propmt is 0. Otherwise neither shows. The end buttons are turned
    /// back on in every case.
    /// </summary>
    public void check_is_heyzap_avail() {

        rate_us_iterator++;
        if (PlayerPrefs.GetInt("rate_us_pressed", 0) == 0) {

            should_show_rate_us = true;
            rate_us_panel.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("share_us_propmt", 0) == 0 && (rate_us_iterator % 2 == 1)) {

            should_show_rate_us = false;
            rate_us_panel.SetActive(false);
            share_us_panel.SetActive(true);
        }
        else {
            rate_us_panel.SetActive(false);
            share_us_panel.SetActive(false);
        }
        make_btns_on();


    }


    /// <summary>
    /// 1 saves yes and reruns the prompt choice, 0 saves no, and any other value does nothing.
    /// </summary>
    public void yes_or_no(int answer) {

        if (answer == 1) {
            want_to_rate.SetActive(false);

            PlayerPrefs.SetInt("yes_no_rate_us", 1);

            check_is_heyzap_avail();
        }
        else if (answer == 0) {
            want_to_rate.SetActive(false);

            PlayerPrefs.SetInt("yes_no_rate_us", 0);
        }

    }


    public void game_pause() {
        // The ad is requested first. Then timeScale 0 freezes the clock and any WaitForSeconds
        // coroutines, because those use scaled time.
        show_ads();

        Time.timeScale = 0;
        pause_panel.SetActive(true);
    }

    public void resume_pressed() {
        Time.timeScale = 1;
        pause_panel.SetActive(false);
    }

    public void rate_us_pressed() {
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Application.OpenURL(links.rate_us_link);
        rate_us_panel.SetActive(false);
    }

    public void rate_us_clossed() {
        rate_us_panel.SetActive(false);
    }

    public void update_time_gui() {
        if (game_ended_bool == true) {
            return;
        }
        // For example, 75.4 s shows 01:15. time_taken_to_com_level mirrors the clock here.
        time_remain_text.text = Mathf.Floor(time_remain / 60).ToString("00") + ":" + Mathf.Floor(time_remain % 60).ToString("00");
        time_taken_to_com_level = time_remain;
    }


    public void reward_video_add_coins() {
        // Adds the level coins to the saved total a second time and shows the doubled value. For
        // example, level_coins 14 adds 14 to the save and displays 28. A second call would add 28,
        // because level_coins has been doubled.
        int saved_coins = PlayerPrefs.GetInt("total_coins");
        saved_coins = saved_coins + level_coins;
        PlayerPrefs.SetInt("total_coins", saved_coins);
        doubled_panel.SetActive(true);
        level_coins = level_coins + level_coins;
        double_coins_text.text = level_coins.ToString();
        game_end_total_coins.text = level_coins.ToString();
    }


    public void share_game() {
    }

    public void simple_share() {
    }

    public void share_add_coins() {
        // Grants 100 coins both to the save and to the local total that is displayed.
        int saved_coins = PlayerPrefs.GetInt("total_coins");
        saved_coins = saved_coins + 100;
        PlayerPrefs.SetInt("total_coins", saved_coins);

        total_coins = total_coins + 100;

        game_end_total_coins.text = total_coins.ToString();
    }


    public void share_close_btn() {
        share_us_panel.SetActive(false);

    }

    public void ok_pressed_doubled() {
        doubled_panel.SetActive(false);
    }

    public void ok_pressed_share_added_coins() {
        share_us_panel.SetActive(false);
        share_added_coins.SetActive(false);
    }

    public void fb_link() {

        Application.OpenURL(links.fb_link);
    }

    public void no_ads() {
        // Retries the lookup, because the ads object may not have existed when Start ran.
        if (ads_obj == null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null) {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }

    public void open_help_panel() {
        // Freezes time while help is open. resume_help sets timeScale back to 1.
        Time.timeScale = 0;
        help_panel.SetActive(true);
    }

    public void resume_help() {
        help_panel.SetActive(false);
        Time.timeScale = 1;
    }

    public void simple_rate_us() {
        Application.OpenURL(links.rate_us_link);
    }


    public void make_controls_false() {
        controls.SetActive(false);
        joyPad.SetActive(false);
    }

    public void make_btns_off() {
        // Every entry in btns is toggled together, so every element must be assigned.
        foreach (GameObject a in btns) {
            a.SetActive(false);
        }
    }

    public void make_btns_on() {
        foreach (GameObject a in btns) {
            a.SetActive(true);
        }
    }


    public void hide_joystick() {
        // Hides the joystick by zeroing alpha and disabling raycasts. The objects stay active, and
        // show_joystick reverses both changes with alpha 1.
        var joystick_image = touch_joystick.GetComponent<Image>();
        joystick_image.raycastTarget = false;
        joystick_image.color = new Color(joystick_image.color.r, joystick_image.color.g, joystick_image.color.b, 0.0f);

        var handle_image = handle_of_joystick.GetComponent<Image>();
        handle_image.raycastTarget = false;
        handle_image.color = new Color(handle_image.color.r, handle_image.color.g, handle_image.color.b, 0.0f);

    }

    public void show_joystick() {
        var joystick_image = touch_joystick.GetComponent<Image>();
        joystick_image.raycastTarget = true;
        joystick_image.color = new Color(joystick_image.color.r, joystick_image.color.g, joystick_image.color.b, 1.0f);

        var handle_image = handle_of_joystick.GetComponent<Image>();
        handle_image.raycastTarget = true;
        handle_image.color = new Color(handle_image.color.r, handle_image.color.g, handle_image.color.b, 1.0f);

    }


    public void setActiveIngamePanel() {

        ingame_panel.SetActive(true);

    }

    public void DeactiveIngamePanel() {

        ingame_panel.SetActive(false);

    }
    public void brforeLevelFail() {
    }

    public void SetNumbers(float value) {
        //Store the Inital "number" and what we want

        InitialNum = CurrentNum;
        DesiredNum = value;

        //Start the Animation
        StartCoroutine(Calculateafter());
    }

    public void SetNumbersforCoin(float value) {
        //Store the Inital "number" and what we want

        InitialCC = CurrentCC;
        DesiredCC = value;

        //Start the Animation
        StartCoroutine(CalculateCoinsafter());
    }

    IEnumerator Calculateafter() {
        yield return new WaitForSeconds(1f);
        Add_Now = true;
    }

    IEnumerator CalculateCoinsafter() {
        yield return new WaitForSeconds(3f);
        // Starts the coin animation on coinsJ at the same moment the coin count begins.
        coinsJ.GetComponent<Animator>().enabled = true;
        Add_Coins_Now = true;
    }


    public void get_Paid_Life() {
        // Opens the paid life offer and starts the drain. The bar is refilled to 1 only by
        // Give_The_Life, so a later offer drains from wherever the bar stands.
        get_A_Life.SetActive(true);
        is_Waiting = true;
        once_new_Life = false;
    }

    /// <summary>
    /// Costs 5000 saved coins. With enough coins, it deducts them, tells the Player object to grant
    /// the life and refills the bar. Otherwise it pauses the drain and shows Nec_Panel, and
    /// Back_Of_Nec_Panel_Pressed resumes the drain.
    /// </summary>
    public void Give_The_Life() {


        int temp_coins = PlayerPrefs.GetInt("total_coins", 0);
        int required_Coins = 5000;

        if (temp_coins >= required_Coins) {
          
            get_A_Life.SetActive(false);
            is_Waiting = false;

            GameObject.FindGameObjectWithTag("Player").SendMessage("Give_Paid_Life");
            temp_coins = temp_coins - required_Coins;
            PlayerPrefs.SetInt("total_coins", temp_coins);
            life_Content.fillAmount = 1;

        }
        else {
            Nec_Panel.SetActive(true);
            is_Waiting = false;
        }
    }

    public void Back_Of_Nec_Panel_Pressed() {

        Nec_Panel.SetActive(false);
        is_Waiting = true;
        
    }

    public void Show_Boss_Image() {


        Episode_Num = game_data.Instance.level_no;

        // Level n shows Boss_Images[n-1]. Levels outside 1–5 keep the current portrait.
        if (Episode_Num == 1) {
            BossPotrait.sprite = Boss_Images[0];

        }
        else if (Episode_Num == 2) {
            BossPotrait.sprite = Boss_Images[1];
        }
        else if (Episode_Num == 3) {
            BossPotrait.sprite = Boss_Images[2];
        }
        else if (Episode_Num == 4) {
            BossPotrait.sprite = Boss_Images[3];
        }
        else if (Episode_Num == 5) {
            BossPotrait.sprite = Boss_Images[4];
        }

    }

    /// <summary>
    /// Starts a 15 s magic cooldown: the bar is full, half transparent and clickable, and the
    /// countdown text restarts from 15.
    /// </summary>
    public void Refresh_Magic() {

      

        Magic_Refresh_Content.raycastTarget = true;
        Magic_Refresh_Content.fillAmount = 1;
        time_Remaining = waitTime_For_Magic;
        // Stopping by name only stops runs that were started with the string overload, which is
        // why CountTime is started by name below.
        StopCoroutine("CountTime");
        StartCoroutine("CountTime");


        once_Magic = false;
        is_Waiting_For_Magic = true;
        Magic_Refresh_Content.color = new Color(Magic_Refresh_Content.color.r, Magic_Refresh_Content.color.g, Magic_Refresh_Content.color.b, 0.5f);

    }

    public void Refresh_Hurricane() {
      
        // Same refill for the 7 s hurricane bar. The timed effect itself is started by sending
        // Start_Work to the object tagged "Time_Controller".
        Hurricane_Refresh_Content.raycastTarget = true;
        Hurricane_Refresh_Content.fillAmount = 1;
        time_Remaining_Hurricane = waitTime_For_Hurricane;
        GameObject.FindGameObjectWithTag("Time_Controller").SendMessage("Start_Work");

        once_Hurricane = false;
        is_Waiting_For_Hurricane = true;
        Hurricane_Refresh_Content.color = new Color(Hurricane_Refresh_Content.color.r, Hurricane_Refresh_Content.color.g, Hurricane_Refresh_Content.color.b, 0.5f);


    }

    IEnumerator CountTime() {

        // The >= 0 condition gives one extra tick. Starting at 15, the loop runs 16 times and ends
        // at -1.
        while (time_Remaining >= 0)
        {
            yield return new WaitForSeconds(1f);

            time_Remaining = time_Remaining - 1;

        }

    }

    IEnumerator CountTime_Hurricane() {
        Debug.Log("INSIDE COOROUTINR...:" + time_Remaining_Hurricane);
        // Unlike CountTime, this stops at 0 and logs each tick.
        while (time_Remaining_Hurricane>0)
        {
            Debug.Log("INSIDE LOOP" + time_Remaining_Hurricane);
            yield return new WaitForSeconds(1f);

            time_Remaining_Hurricane--;

        }

    }

    IEnumerator check_for_rank() {
        yield return new WaitForSeconds(0.4f);
        int current_rank = PlayerPrefs.GetInt("current_rank");
        // The next rank threshold is 8 * 2^(rank - 1). Rank 1 needs 8 points, rank 2 needs 16, and
        // an unset rank of 0 needs 4. At most one rank is gained per call.
        float next_rank_value = 4 * Mathf.Pow(2, (current_rank - 1)) * 2;
        if (next_rank_value <= PlayerPrefs.GetInt("rank_value")) {
            current_rank++;
            PlayerPrefs.SetInt("current_rank", current_rank);
            print("current rank is " + current_rank);
            next_rank_value = 4 * Mathf.Pow(2, (current_rank - 1)) * 2;
        }

        // Progress is the distance of the points from half the threshold, relative to that half.
        // For example, at rank 1 with 6 points: threshold 8, half 4, difference 2, percentage 0.5.
        float prev_rank_value = next_rank_value / 2;

        float difference = Mathf.Abs(PlayerPrefs.GetInt("rank_value") - prev_rank_value);
        float percentage = difference / prev_rank_value;
        PlayerPrefs.SetFloat("percentage", percentage);
    }

    public void rank_reward_show_back() {
    }

    public void success_effect_completed() {

        // After the success effect, an ad is requested, and 1.5 s later the rate or share prompt
        // is chosen.
        show_ads();
        StartCoroutine(wait_Before_Show());
    }

    IEnumerator wait_Before_Show() {

        yield return new WaitForSeconds(1.5f);
        check_is_heyzap_avail();


    }


    public void music_clicked(GameObject button_clicked) {
        // While the main menu tutorial runs, it is notified before the setting flips.
        if (tut_manager_for_main_menu.is_tut_running) {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Sound_Clicked");
        }
        // Toggles the saved flag ("yes" means muted), then the button swaps its own sprite.
        if (isMusicMute == false) {

            isMusicMute = true;
            PlayerPrefs.SetString("Music", "yes");
        }
        else {
            isMusicMute = false;
            PlayerPrefs.SetString("Music", "no");
        }

        button_clicked.SendMessage("sprite_swap");
    }

    public void sound_clicked(GameObject sound_btnClicked) {
        if (tut_manager_for_main_menu.is_tut_running) {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Sound_Clicked");
        }
        // Same toggle for sound, using the sprite_swap2 message on the clicked button.
        if (isSoundMute == false) {
            isSoundMute = true;
            PlayerPrefs.SetString("Sound", "yes");
        }
        else {
            isSoundMute = false;
            PlayerPrefs.SetString("Sound", "no");
        }
        sound_btnClicked.SendMessage("sprite_swap2");
    }

    public void display_bullets(int i) {
        bullets.text = i.ToString();
    }

    public void reload_btn_active() {

    }

    public void reload_btn_pressed() {
        // The object tagged "Player" must have a PlayerCombat component.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCombat>().start_reload();

    }



    public void set_items_gui_values(int air_strike_value, int medic_pack_value,
        int shield_count_value, int rocket) {
        // The counts are cached for the press checks below. Only the air strike and medic kit
        // counts are shown.
        total_air_strikes = air_strike_value;
        total_medic_packs = medic_pack_value;
        total_shields = shield_count_value;
        total_rocket_pack = rocket;

        air_strike_count.text = total_air_strikes.ToString();
        medi_kit_count.text = total_medic_packs.ToString();
    }


    public void buy_button_pressed() {
        store_panel.SetActive(true);
        // Tells the store which panel to return to before the fail panel is hidden.
        store_panel.SendMessage("set_prev_panel", level_fail_panel);
        level_fail_panel.SetActive(false);
    }


    public void air_strike_pressed() {
        // With none left, the store opens over the in-game panel, which stays active.
        if (total_air_strikes > 0) {
            store_controller.bombard_enemies();

        }
        else {
            store_panel.SetActive(true);
            store_panel.SendMessage("set_prev_panel", ingame_panel);
        }
    }

    public void medi_kit_pressed() {
        if (total_medic_packs > 0) {
            store_controller.use_medic_kit();
        }
        else {
            store_panel.SetActive(true);
            store_panel.SendMessage("set_prev_panel", ingame_panel);
        }
    }

    public void refresh_values() {



        // Recomputes the store values, then compares the saved missiles with the count captured in
        // Start.
        store_controller.calculate_variable_values();

        int new_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
        if (new_saved_missile_count > last_saved_missile_count) {
            int use_to_show_earned_money_after_each_mission_completion = new_saved_missile_count - last_saved_missile_count;
        }
    }


    /// <summary>
    /// Saves the smaller of rocket_remaining and the stored count, so this never raises the stored
    /// value. For example, 3 remaining against 5 saved stores 3, and 7 against 5 keeps 5.
    /// </summary>
    public void check_for_rockets() {
        int total_rockets = PlayerPrefs.GetInt("saved_missiles", 0);
        if (rocket_remaining > total_rockets) {
            PlayerPrefs.SetInt("saved_missiles", total_rockets);
        }
        else {
            PlayerPrefs.SetInt("saved_missiles", rocket_remaining);
        }
    }

}
