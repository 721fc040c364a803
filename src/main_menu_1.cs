/*
 * Drives the main menu scene. On start it writes default save values into PlayerPrefs, restores
 * the mute flags and picks which panel to show, depending on whether the scene was reached from
 * gameplay or from a fresh launch. After that it serves as a hub of button handlers. These switch
 * panels on and off, store settings and rating choices in PlayerPrefs, and pass requests by
 * SendMessage to the tagged ads object, the banner, the tutorial manager and the loading panel.
 * The static flags coming_from_inner_scene and skip_splash carry state across scene loads, and
 * Outsider decides whether picking a level loads it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SmartLocalization;
using UnityEngine.UI;

public class main_menu_1 : MonoBehaviour
{
    public Image imag;
    public Sprite[] Hero_Images;
    public GameObject[] FighterImages;
    public GameObject banner_go;
    public Text coins_text;
    /// <summary>
    /// Mirrors the "Music" pref: true when the stored string is "yes". Start and music_clicked keep
    /// the two in step.
    /// </summary>
    bool isMusicMute;
    public bool isSoundMute;
    public GameObject close_btn;
    /// <summary>
    /// Static, so it keeps its value across scene loads. Start reads it to choose the panel and
    /// then clears it, so a later load goes down the splash path.
    /// </summary>
    public static bool coming_from_inner_scene = false;


    public GameObject store_panel;
    public GameObject level_selection_panel;
    public GameObject setting_menu_panel;
    public GameObject main_menu_panel;
    public GameObject Character_Selection;
    public GameObject Weapon_Selection;
    public GameObject rate_us_panel;
    public GameObject adv_panel;
    public GameObject nec_panel;
    public GameObject want_to_rate;
    public GameObject share_panel;

    public GameObject loading_panel;
    int total_coins;
    int level_no;

    int levels_unlocked = 1;
    /// <summary>
    /// Looked up by tag in Start and left null when no such object exists. Each method here that
    /// uses it checks for null first.
    /// </summary>
    GameObject ads_obj;

    /// <summary>
    /// Limits the want_to_rate prompt in exit to one showing per instance of this menu.
    /// </summary>
    bool once = false;
    public GameObject[] anim;
    public GameObject fadeIMG;
    public GameObject VideoFrame;
    public GameObject music;
    public GameObject bubbleparticle;
    public GameObject Splash_Screen;
    /// <summary>
    /// Set after Update hides the splash, so the deactivation runs only once.
    /// </summary>
    bool is_Splash = false;
    public GameObject tutorials;
    public GameObject videoSkipBtn;
    /// <summary>
    /// Session guard so StreamVideo handles the first-video case at most once per instance.
    /// </summary>
    bool first_time_video = false;
    public GameObject unlockAllEpisodes;

    public GameObject get_info_panel;

    int characterNum;

    void Start()
    {

        // Each default is written only when its key is absent, so existing saves keep their
        // values. A new install therefore starts with 150 coins, 3 air strikes, 1 medic pack and
        // both volumes at 0.5.
        if (!PlayerPrefs.HasKey("air_strike_count"))
        {
            PlayerPrefs.SetInt("air_strike_count", 3);
        }
        if (!PlayerPrefs.HasKey("medic_pack_count"))
        {
            PlayerPrefs.SetInt("medic_pack_count", 1);
        }
        if (!PlayerPrefs.HasKey("total_coins"))
        {
            PlayerPrefs.SetInt("total_coins", 150);
        }
        if (!PlayerPrefs.HasKey("yes_no_rate_us"))
        {
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
        }

        if (!PlayerPrefs.HasKey("first_time_vid"))
        {
            PlayerPrefs.SetInt("first_time_vid", 1);
        }

        if (!PlayerPrefs.HasKey("first_time_Info"))
        {
            PlayerPrefs.SetInt("first_time_Info", 1);
        }


        if (!PlayerPrefs.HasKey("music_value"))
        {
            PlayerPrefs.SetFloat("music_value", 0.5f);
        }
        if (!PlayerPrefs.HasKey("sound_value"))
        {
            PlayerPrefs.SetFloat("sound_value", 0.5f);
        }


        // Any stored value other than "yes", including a missing key, leaves music unmuted.
        if (PlayerPrefs.GetString("Music") == "yes")
        {
            isMusicMute = true;
        }
        else
        {
            isMusicMute = false;
        }

        if (PlayerPrefs.GetString("Sound") == "yes")
        {
            isSoundMute = true;
        }
        else
        {
            isSoundMute = false;
        }

        level_no = game_data.Instance.get_level_no();
        // When returning from gameplay, IngameGui.home_Btn chooses the main menu. Otherwise the
        // level selection opens and Outsider is set, so the next level pick loads straight away.
        // Both branches reset their flags so they fire once.
        if (coming_from_inner_scene)
        {
            if (IngameGui.home_Btn)
            {
                IngameGui.home_Btn = false;
                coming_from_inner_scene = false;
                main_menu_panel.SetActive(true);
            }
            else
            {
                Outsider = true;
                coming_from_inner_scene = false;
                level_selection_panel.SetActive(true);
            }

            if (read_date.dev_release)
            {
                show_ads();
            }

            Debug.Log("COMING FROMM OTHER SCENE");
        }
        else
        {
            Debug.Log("COMING FROMM OTHER SCENE......ELSE");
            // The splash is shown only when skip_splash is false, but its animator coroutine is
            // started either way.
            if (!skip_splash)
            {
                Splash_Screen.SetActive(true);
                main_menu_panel.SetActive(true);
            }
            StartCoroutine(RemoveSplash_ShowMenu());

        }

        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        // Keeps the screen awake and fixes landscape orientation for the whole menu.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        // The label shows the saved balance, which is the seeded 150 on a new install.
        total_coins = PlayerPrefs.GetInt("total_coins");
        coins_text.text = (total_coins).ToString();





    }

    IEnumerator RemoveSplash_ShowMenu()
    {
        // The one-second wait keeps the splash still before its Animator starts the fade that
        // Update watches for.
        yield return new WaitForSeconds(1);
        Splash_Screen.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Polls the splash Image alpha each frame. Once the animated fade brings it to 0.2 or below,
    /// the splash is deactivated and is_Splash stops further checks.
    /// </summary>
    void Update()
    {
        if (Splash_Screen.GetComponent<Image>().color.a <= 0.2f)
        {
            if (!is_Splash)
            {
                Splash_Screen.SetActive(false);
                is_Splash = true;
            }
        }

    }


    /// <summary>
    /// Starts loading with the argument "1" through the loading panel's start_loading receiver,
    /// while the main menu panel stays active behind it.
    /// </summary>
    public void play_btn_presssed()
    {
        bubbleparticle.SetActive(false);
        loading_panel.SetActive(true);
        loading_panel.SendMessage("start_loading", "1");
        main_menu_panel.SetActive(true);


    }
    public void show_pop_up()
    {
        rate_us_panel.SetActive(true);
    }


    /// <summary>
    /// Exit is routed through the rating flow. Once rate_us_pressed is 1, the share panel is shown.
    /// A value of -1 in yes_no_rate_us shows the want_to_rate prompt once. A value of 1, the seeded
    /// default, opens the rate pop-up. Anything else quits. Example: after yes_or_no(0) stores 0,
    /// the next exit quits at once.
    /// </summary>
    public void exit()
    {
        if (PlayerPrefs.GetInt("rate_us_pressed") == 1)
            share_panel.SetActive(true);
        else if (!once && PlayerPrefs.GetInt("yes_no_rate_us") == -1)
        {
            want_to_rate.SetActive(true);
            once = true;
        }
        else if (PlayerPrefs.GetInt("yes_no_rate_us") == 1)
        {
            show_pop_up();
        }
            
        else
            Application.Quit();
    }
    /// <summary>
    /// Answer 1 stores 1 and opens the rate pop-up, answer 0 stores 0 and quits. Any other value
    /// does nothing and leaves the prompt open.
    /// </summary>
    public void yes_or_no(int answer)
    {
        if (answer == 1)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 1);
            show_pop_up();
        }
        else if (answer == 0)
        {
            want_to_rate.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us", 0);
            Application.Quit();
        }
    }
    public void more_game_pressed()
    {
        Application.OpenURL(links.more_games_link);
    }
    /// <summary>
    /// Stores the chosen level in game_data for the game scene. When Outsider is set, loading
    /// starts at once. Otherwise the player goes back to the main menu with the level remembered.
    /// </summary>
    public void level_btn_pressed(int level_no_pressed)
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        level_no = level_no_pressed;
        game_data.Instance.level_no = level_no;
        if (Outsider)
        {
            
            level_selection_panel.SetActive(false);
            bubbleparticle.SetActive(false);

            loading_panel.SetActive(true);
            loading_panel.SendMessage("start_loading", "1");
        }
        else
        {
            level_selection_panel.SetActive(false);
            main_menu_panel.SetActive(true);

        }
    }


    /// <summary>
    /// Restores the main menu view, including its bubble particles and close button, which the play
    /// and video paths turn off.
    /// </summary>
    public void back_of_level_selection_pressed()
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        bubbleparticle.SetActive(true);
        level_selection_panel.SetActive(false);


        main_menu_panel.SetActive(true);
        close_btn.SetActive(true);
    }

    /// <summary>
    /// Steps are 0.2, kept within 0..1. The stored value changes only while below 1 (plus) or above
    /// 0 (minus), but GameManager always receives the current value. Example: 0.5 plus three times
    /// gives 1.
    /// </summary>
    public void music_clicked_plus(Image music_image)
    {
        float volume = PlayerPrefs.GetFloat("music_value");
        if (volume < 1)
        {
            volume = Mathf.Clamp(volume + 0.2f, 0f, 1f);
            music_image.fillAmount = volume;
            PlayerPrefs.SetFloat("music_value", volume);
        }

        GameManager.music_volume = volume;
    }

    /// <summary>
    /// Mirrors music_clicked_plus. From 0.5, three presses give 0.3, 0.1 and then 0 after clamping.
    /// A fourth press skips the store because the volume is no longer above 0.
    /// </summary>
    public void music_clicked_min(Image music_image)
    {
        float volume = PlayerPrefs.GetFloat("music_value");
        if (volume > 0)
        {
            volume = Mathf.Clamp(volume - 0.2f, 0f, 1f);
            music_image.fillAmount = volume;
            PlayerPrefs.SetFloat("music_value", volume);
        }

        GameManager.music_volume = volume;
    }

    /// <summary>
    /// Same stepping and clamping as the music buttons, but for "sound_value" and
    /// GameManager.sound_volume.
    /// </summary>
    public void sound_clicked_plus(Image sound_image)
    {
        float volume = PlayerPrefs.GetFloat("sound_value");
        if (volume < 1)
        {
            volume = Mathf.Clamp(volume + 0.2f, 0f, 1f);
            sound_image.fillAmount = volume;
            PlayerPrefs.SetFloat("sound_value", volume);
        }

        GameManager.sound_volume = volume;
    }

    public void sound_clicked_min(Image sound_image)
    {
        float volume = PlayerPrefs.GetFloat("sound_value");
        if (volume > 0)
        {
            volume = Mathf.Clamp(volume - 0.2f, 0f, 1f);
            sound_image.fillAmount = volume;
            PlayerPrefs.SetFloat("sound_value", volume);
        }

        GameManager.sound_volume = volume;
    }

    /// <summary>
    /// The tutorial manager is notified before the toggle. The button then receives sprite_swap to
    /// change its icon, and SendMessage's default options expect it to have that receiver.
    /// </summary>
    public void music_clicked(GameObject button_clicked)
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Sound_Clicked");
        }
        if (isMusicMute == false)
        {
            isMusicMute = true;
            PlayerPrefs.SetString("Music", "yes");
        }
        else
        {
            isMusicMute = false;
            PlayerPrefs.SetString("Music", "no");
        }
        button_clicked.SendMessage("sprite_swap");
    }

    /// <summary>
    /// Works like music_clicked for the "Sound" pref, but sends sprite_swap2 to the button.
    /// </summary>
    public void sound_clicked(GameObject sound_btnClicked)
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Sound_Clicked");
        }
        if (isSoundMute == false)
        {
            isSoundMute = true;
            PlayerPrefs.SetString("Sound", "yes");
        }
        else
        {
            isSoundMute = false;
            PlayerPrefs.SetString("Sound", "no");
        }
        sound_btnClicked.SendMessage("sprite_swap2");
    }



    public void show_ads()
    {
        if (ads_obj != null)
        {
            ads_obj.SendMessage("start_ad");
        }
    }

    public void show_ads_dev()
    {
        if (ads_obj != null)
        {
            ads_obj.SendMessage("start_ad_dev");
        }
    }

    /// <summary>
    /// Opening the coins panel also sends make_weapon_disable to an active character selection.
    /// nec_selection.ok_pressed sends make_weapon_enable back when the panel closes.
    /// </summary>
    public void nec_open()
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Character_Selection_Coins");
        }
        if (!nec_panel.activeSelf)
            nec_panel.SetActive(true);

        if (Character_Selection.activeInHierarchy)
        {
            Character_Selection.SendMessage("make_weapon_disable");
        }


    }
    public void close_btn_rate_us()
    {
        Application.Quit();
    }

    public void close_btn_share_us()
    {
        Application.Quit();
    }
    /// <summary>
    /// Setting rate_us_pressed to 1 makes every later exit show the share panel instead of the
    /// rating prompts.
    /// </summary>
    public void rate_us_main_menu()
    {
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Application.OpenURL(links.rate_us_link);
    }

    public void simple_share()
    {
        Share s1 = FindObjectOfType(typeof(Share)) as Share;
        s1.share_game();
    }

    public void fb_link()
    {
        Application.OpenURL(links.fb_link);
    }


    /// <summary>
    /// Rereads the balance from PlayerPrefs, so coins saved by other code are shown, for example
    /// the 500 added by nec_selection.in_app_rate_us.
    /// </summary>
    public void update_coins()
    {
        coins_text.text = (PlayerPrefs.GetInt("total_coins")).ToString();
    }


    public void close_share_btn()
    {
        share_panel.SetActive(false);
        Application.Quit();
    }

    /// <summary>
    /// During the tutorial, the manager is told before the panels switch.
    /// </summary>
    public void fighter_btn_pressed()
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);

        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Level_Btn");
        }
        Character_Selection.SetActive(true);
        main_menu_panel.SetActive(false);
        adv_panel.SetActive(false);
    }

    public void Weapons_Btn_Pressed()
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);

        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Level_Btn");
        }
        Weapon_Selection.SetActive(true);
        main_menu_panel.SetActive(false);

    }


    public void League_Btn_Pressed()
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);

        level_selection_panel.SetActive(true);
        main_menu_panel.SetActive(false);
    }

    /// <summary>
    /// The skip button is hidden only when the stored "first_time_vid" is 0 and this instance
    /// hasn't already handled it. The flag is then set back to 1.
    /// </summary>
    public void StreamVideo()
    {
        if ((!first_time_video) && (PlayerPrefs.GetInt("first_time_vid") == 0))
        {
            videoSkipBtn.SetActive(false);
            PlayerPrefs.SetInt("first_time_vid", 1);
            first_time_video = true;
        }


        fadeIMG.SetActive(true);
        bubbleparticle.SetActive(false);
        StartCoroutine(PlayVideo());

    }

    /// <summary>
    /// Undoes PlayVideo's panel changes and also turns on the tutorials object.
    /// </summary>
    public void StopVideoStream()
    {
        tutorials.SetActive(true);
        main_menu_panel.SetActive(true);
        music.SetActive(true);
        VideoFrame.SetActive(false);
        bubbleparticle.SetActive(true);

    }

    /// <summary>
    /// The 1.2-second wait lets the fade image show before the menu and music are hidden and the
    /// video frame appears.
    /// </summary>
    IEnumerator PlayVideo()
    {
        yield return new WaitForSeconds(1.2f);
        main_menu_panel.SetActive(false);
        music.SetActive(false);
        fadeIMG.SetActive(false);
        VideoFrame.SetActive(true);
        Stream.is_Playing_Video = true;
    }

    public void Unlock_Episodes()
    {
        unlockAllEpisodes.SetActive(true);
    }
    public void close_Unlcok_allEpisode_Panel()
    {
        unlockAllEpisodes.SetActive(false);
    }


    /// <summary>
    /// The callback object is registered before the purchase request, so the ads object knows where
    /// to report.
    /// </summary>
    public void unlock_Episodes_Btn_Pressed()
    {
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_unlock_all_episodes");
        }
    }


    /// <summary>
    /// Static flag read by Start. When true, the splash and main menu are not activated on a fresh
    /// load.
    /// </summary>
    public static bool skip_splash = false;
    /// <summary>
    /// Saves 20 unlocked levels, then turns the level selection panel off and on again, so its
    /// components go through OnDisable and OnEnable.
    /// </summary>
    public void purchased_complete_unlock_episode()
    {
        unlockAllEpisodes.SetActive(false);
        PlayerPrefs.SetInt("levels_unlocked", 20);
        level_selection_panel.SetActive(false);
        level_selection_panel.SetActive(true);
    }


    /// <summary>
    /// Each call shows one fighter image and starts a coroutine that moves to the next.
    /// </summary>
    public void ShowImage(int num)
    {
        FighterImages[num].SetActive(true);
        StartCoroutine(ShowNextPic(num));
    }

    /// <summary>
    /// Each image stays up for 3 seconds. The index wraps past the last entry, so with 3 images the
    /// order runs 0, 1, 2, 0, and so on, while the object stays active.
    /// </summary>
    IEnumerator ShowNextPic(int num)
    {
        yield return new WaitForSeconds(3f);
        FighterImages[num].SetActive(false);
        num++;
        if (num > (FighterImages.Length - 1))
        {
            num = 0;
            ShowImage(num);
        }
        else
        {
            ShowImage(num);
        }

    }
    /// <summary>
    /// Set in Start only on the return-from-gameplay path. level_btn_pressed reads it.
    /// </summary>
    bool Outsider = false;

    /// <summary>
    /// The store panel is activated only when it is not already active itself.
    /// </summary>
    public void store_open()
    {
        banner_go.SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        if (!store_panel.activeSelf)
            store_panel.SetActive(true);
    }

}
