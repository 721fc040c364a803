/*
 * Drives the main menu header. On start it seeds and shows the saved rank and the progress bar.
 * Its button handlers switch between the main and settings panels, pass tutorial steps and ad
 * requests by message to tagged objects, and open external links.
 */
using UnityEngine;
using UnityEngine.UI;

public class header_panel : MonoBehaviour
{
    public GameObject setting_menu_panel;
    public GameObject main_menu_panel;
    public GameObject adv_panel;
    public GameObject Character_Selection;
    private GameObject ads_obj;

    public Text player_name;
    public Image player_image;

    public Text player_rank;
    public Image rank_bar;

    void Start()
    {
        if (!PlayerPrefs.HasKey("current_rank"))
        {
            // On first run the rank defaults to 1, so the reads below never get GetInt's fallback
            // of 0.
            PlayerPrefs.SetInt("current_rank", 1);
        }
        game_data.Instance.player_rank = PlayerPrefs.GetInt("current_rank").ToString();
        player_name.text = "Ninja";
        player_rank.text = PlayerPrefs.GetInt("current_rank").ToString();

        // This is 0 when "percentage" was never saved, which leaves the bar empty; fillAmount
        // spans 0 to 1.
        rank_bar.fillAmount = PlayerPrefs.GetFloat("percentage");

        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
    }
    public void setting_btn_pressed()
    {
        // During the tutorial, the tagged manager is told before the panels switch.
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Btn_Menu");
        }

        if (read_date.dev_release)
        {
            show_ads_dev();
        }

        main_menu_panel.SetActive(false);
        setting_menu_panel.SetActive(true);
    }
    public void share_simple()
    {
        // Expects a Share component somewhere in the loaded scene.
        Share sh = FindObjectOfType(typeof(Share)) as Share;
        sh.share_game();
    }
    public void no_ads()
    {
        // Retries the tag lookup, since the ads object may not have existed when Start ran.
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }
    public void rate_us_btn_pressed()
    {
        Application.OpenURL(links.rate_us_link);
    }
    public void privacy_btn()
    {
        Application.OpenURL(links.privacy_link);
    }
    public void fb_btn()
    {
        Application.OpenURL(links.fb_link);
    }
    public void show_ads()
    {
        // Unlike no_ads, this uses only the reference cached in Start.
        if (ads_obj != null)
        {
            ads_obj.SendMessage("start_ad");
        }
    }
    public void show_ads_dev()
    {
    }
    public void back_of_settings_pressed()
    {
        if (tut_manager_for_main_menu.is_tut_running)
        {
            GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("back_btn_of_setting");
        }
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
    }
}
