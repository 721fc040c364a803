// What the main menu scene does, one test each, through the scene as example/ builds it.
using UnityEngine;
using Xunit;
using static world;

public class menu_tests
{
	/// <summary>
	/// Shorthands for the menu's sub-panel components, looked up by scene object name every time
	/// one of them is read, so each read sees the object as it is at that moment.
	/// </summary>
	New_Weapon_Selection weapons { get { return get<New_Weapon_Selection>("Weapon_Selection"); } }
	nec_selection nec { get { return get<nec_selection>("nec_panel"); } }
	store_selection store { get { return get<store_selection>("store_panel"); } }
	ads_billing billing { get { return get<ads_billing>("ads_obj"); } }

	[Fact]
	public void first_launch_seeds_and_shows_the_splash()
	{
		// The percentage preference is the only value set up front, and it later shows up as the
		// rank bar fill of 0.25; all the other asserted values come from the first launch itself.
		start("main_menu", ("percentage", 0.25f));
		// Values stored on first launch, in order: air strikes 3, medic packs 1, coins 150, rate
		// answer 1, first video 1.
		Assert.Equal(new[] { 3, 1, 150, 1, 1 }, new[] { pref("air_strike_count"), pref("medic_pack_count"), pref("total_coins"), pref("yes_no_rate_us"), pref("first_time_vid") });
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_value"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound_value"));
		Assert.True(shown("Splash_Screen") && shown("main_menu_panel"));
		Assert.Equal("150", text("coins_text"));
		Assert.Equal("1", text("player_rank"));
		Assert.Equal(0.25f, image("rank_bar").fillAmount);
		// After 2.5 seconds of play time the splash has to be gone.
		Host.run(2.5f);
		Assert.False(shown("Splash_Screen"));
	}

	[Fact]
	public void back_from_a_level_opens_level_selection_where_a_pick_loads_at_once()
	{
		start("main_menu");
		// Both static flags are set before the load, so the first load sees a return through the
		// home button and opens on the main menu.
		main_menu_1.coming_from_inner_scene = true;
		IngameGui.home_Btn = true;
		Host.load_scene("main_menu");
		Host.frame();
		Assert.True(shown("main_menu_panel"));
		Assert.False(shown("level_selection_panel") || shown("Splash_Screen"));

		// This time only the inner-scene flag is set, not the home flag, yet the load opens level
		// selection.
		main_menu_1.coming_from_inner_scene = true;
		Host.load_scene("main_menu");
		Host.frame();
		Assert.True(shown("level_selection_panel"));
		// Picked from this panel, a level loads scene "1" on the next frame and does not go back
		// to the menu, as it does in level_selection_picks_a_level_and_returns.
		menu.level_btn_pressed(3);
		Host.frame();
		Assert.Equal("1", scene());
		Assert.Equal(3, game_data.Instance.level_no);
	}

	[Fact]
	public void play_loads_the_gameplay_scene_with_the_chosen_level()
	{
		start("main_menu");
		// The level is picked first so that play carries level 2 into scene "1" through game_data.
		menu.level_btn_pressed(2);
		menu.play_btn_presssed();
		Assert.True(shown("loading_panel"));
		Host.frame();
		Assert.Equal("1", scene());
		Assert.Equal(2, game_data.Instance.level_no);
	}

	[Fact]
	public void level_selection_picks_a_level_and_returns()
	{
		start("main_menu");
		menu.League_Btn_Pressed();
		Assert.True(shown("level_selection_panel"));
		Assert.False(shown("main_menu_panel"));
		// Opened from the league button, a level pick only records level 4 and returns to the main
		// menu without loading anything.
		menu.level_btn_pressed(4);
		Assert.Equal(4, game_data.Instance.level_no);
		Assert.False(shown("level_selection_panel"));
		Assert.True(shown("main_menu_panel"));
		menu.League_Btn_Pressed();
		menu.back_of_level_selection_pressed();
		Assert.False(shown("level_selection_panel"));
		Assert.True(shown("main_menu_panel") && shown("close_btn"));
	}

	[Fact]
	public void volume_buttons_step_by_a_fifth()
	{
		start("main_menu");
		// One step moves the value 0.2 from the default 0.5: plus gives 0.7 and minus gives 0.3.
		// The comparisons use three digits because those float sums are not exact.
		menu.music_clicked_plus(image("music_fill"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("music_value"), 3);
		Assert.Equal(0.7f, image("music_fill").fillAmount, 3);
		Assert.Equal(0.7f, GameManager.music_volume, 3);
		menu.sound_clicked_min(image("sound_fill"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound_value"), 3);
		Assert.Equal(0.3f, GameManager.sound_volume, 3);
	}

	[Fact]
	public void volume_sliders_store_the_clamped_value()
	{
		start("main_menu");
		obj("setting_menu_panel").SetActive(true);
		var slider = get<UnityEngine.UI.Slider>("music_slider");
		Assert.Equal(0.5f, slider.value);
		// The slider's maximum is raised to 2 so that it can hold 1.5. The stored and applied
		// volume is then clamped to 1.
		slider.maxValue = 2f;
		slider.value = 1.5f;
		get<music_senstivity_value>("music_slider").on_slider_change();
		Assert.Equal(1f, PlayerPrefs.GetFloat("music_value"));
		Assert.Equal(1f, GameManager.music_volume);
		// With every preference cleared, set_value stores 0.5 for the sound.
		PlayerPrefs.DeleteAll();
		get<sound_senstivity_value>("sound_slider").set_value();
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sound_value"));
	}

	[Fact]
	public void mute_toggles_flip_the_setting_and_the_sprite()
	{
		start("main_menu");
		get<header_panel>("header").setting_btn_pressed();
		// The first click mutes ("yes" with the muted sprite) and the second click restores "no".
		// The final check makes sure that no toggle logged an error.
		menu.music_clicked(obj("music_btn"));
		Assert.Equal("yes", PlayerPrefs.GetString("Music"));
		Assert.Equal("music_muted", image("music_btn").sprite.name);
		menu.music_clicked(obj("music_btn"));
		Assert.Equal("no", PlayerPrefs.GetString("Music"));
		Assert.Equal("music_unmuted", image("music_btn").sprite.name);
		menu.sound_clicked(obj("sound_btn"));
		Assert.Equal("sound_muted", image("sound_btn").sprite.name);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void settings_open_and_close()
	{
		start("main_menu");
		get<header_panel>("header").setting_btn_pressed();
		Assert.True(shown("setting_menu_panel"));
		Assert.False(shown("main_menu_panel"));
		get<header_panel>("header").back_of_settings_pressed();
		Assert.False(shown("setting_menu_panel"));
		Assert.True(shown("main_menu_panel"));
	}

	[Fact]
	public void links_open_their_pages()
	{
		start("main_menu");
		menu.rate_us_main_menu();
		Assert.Equal(1, pref("rate_us_pressed"));
		get<header_panel>("header").privacy_btn();
		get<header_panel>("header").fb_btn();
		menu.more_game_pressed();
		menu.fb_link();
		// URLs are recorded in call order. The Facebook link appears twice because the header
		// button and the menu link open the same page.
		Assert.Equal(new[] { links.rate_us_link, links.privacy_link, links.fb_link, links.more_games_link, links.fb_link }, Host.opened_urls);
	}

	[Fact]
	public void exit_asks_for_a_rating_before_quitting()
	{
		start("main_menu");
		// With the seeded rate answer of 1 and no earlier rating, exit opens the rating panel
		// rather than quitting.
		menu.exit();
		Assert.True(shown("rate_us_panel"));
		Assert.False(Host.quit_asked);
		menu.close_btn_rate_us();
		Assert.True(Host.quit_asked);
		// The flag is cleared so that the next assertion can only pass if closing the share panel
		// also asks to quit.
		Host.quit_asked = false;
		menu.close_btn_share_us();
		Assert.True(Host.quit_asked);
	}

	[Fact]
	public void share_opens_the_share_sheet()
	{
		start("main_menu");
		menu.simple_share();
		get<header_panel>("header").share_simple();
		// Both share entry points, one in the menu and one in the header, count against the same
		// Share component.
		Assert.Equal(2, get<Share>("share").shares_asked);
	}

	[Fact]
	public void weapon_selection_shows_cycles_and_saves()
	{
		start("main_menu", ("ist_weapon_no", 2));
		menu.Weapons_Btn_Pressed();
		Assert.True(shown("gun_2") && shown("weapon_model_2"));
		Assert.False(shown("main_menu_panel"));
		// Starting from the saved weapon 2, next shows weapon 3 and hides weapon 2.
		weapons.next_character_btn_click();
		Assert.True(shown("gun_3") && shown("weapon_model_3"));
		Assert.False(shown("gun_2"));
		weapons.ShowWeapon(4);
		Assert.True(shown("gun_4"));
		// Leaving with back keeps the saved choice at 2, whatever weapon was on show.
		weapons.back_pressed();
		Assert.Equal(2, pref("ist_weapon_no"));
		Assert.True(shown("main_menu_panel"));
		menu.fighter_btn_pressed();
		// The saved value of 1 after a single step back shows that the reopened selection started
		// from weapon 2. next_pressed saves the choice and closes the screen.
		weapons.prev_character_btn_click();
		weapons.next_pressed();
		Assert.Equal(1, pref("ist_weapon_no"));
		Assert.False(shown("Weapon_Selection") || shown("weapon_model_1"));
	}

	[Fact]
	public void buying_a_weapon_spends_coins()
	{
		start("main_menu");
		menu.Weapons_Btn_Pressed();
		Assert.Equal("150", text("total_coins_text"));
		weapons.next_character_btn_click();
		// Coins go from 150 to 50, so weapon 2 costs 100 here. The purchase also unlocks the
		// weapon and selects it.
		weapons.buy_character(get<UnityEngine.UI.Text>("price_2"));
		Assert.Equal(1, pref("Weapons_unlocked_2"));
		Assert.Equal(2, pref("ist_weapon_no"));
		Assert.Equal(50, pref("total_coins"));
		Assert.Equal("50", text("total_coins_text"));
		Assert.False(shown("not_enough_coins"));
	}

	[Fact]
	public void unlock_all_weapons_needs_a_paid_answer()
	{
		start("main_menu");
		menu.Weapons_Btn_Pressed();
		Host.frame();
		// Without a paid answer, the request is recorded but nothing is unlocked and the button
		// stays visible.
		weapons.unlock_All();
		Assert.Equal("buy_unlock_all_characters", billing.last_request);
		Assert.False(PlayerPrefs.HasKey("Buy_All"));
		Assert.True(shown("unlock_All_Btn"));

		billing.answers_paid = true;
		weapons.unlock_All();
		// Once paid, indices 0 to 4 are all unlocked and the purchase is stored in Buy_All.
		Assert.All(new[] { 0, 1, 2, 3, 4 }, i => Assert.Equal(1, pref("Weapons_unlocked_" + i)));
		Assert.False(shown("unlock_All_Btn"));
		Assert.Equal(1, pref("Buy_All"));
		weapons.unlock_All_Special_Offer();
		Assert.Equal(1, pref("Buy_All_Special"));
		Assert.False(shown("unlock_All_Btn_Special_Offer"));
	}

	[Fact]
	public void coin_shop_lists_packs_and_hides_the_preview()
	{
		start("main_menu");
		menu.Weapons_Btn_Pressed();
		menu.nec_open();
		Host.frame();
		Assert.Equal("500", text("pack_coins_1"));
		Assert.Equal("$0.99", text("pack_price_1"));
		// Neither pack purchase is answered as paid, so coins stay at 150. The last request shows
		// the eighth pack.
		nec.buy_coins_pack_one();
		nec.buy_coins_pack_eighth();
		Assert.Equal("buy_cash_pack_8", billing.last_request);
		Assert.Equal(150, pref("total_coins"));
		nec.ok_pressed();
		Assert.Equal("150", text("nec_total_coins"));
		// Closing the coin shop with OK brings the weapon preview back, and opening the shop hides
		// it again.
		Assert.True(shown("weapon_preview_1"));
		Assert.False(shown("nec_panel"));
		menu.nec_open();
		Assert.False(shown("weapon_preview_1"));
		Assert.Empty(Host.errors);
		// Closing the special offer asks for confirmation first; both No and Yes dismiss that
		// panel.
		nec.Specia_Offer_Close_Btn();
		Assert.True(shown("r_U_sure_Panel"));
		nec.Special_No();
		Assert.False(shown("r_U_sure_Panel"));
		nec.Specia_Offer_Close_Btn();
		nec.Special_Yes();
		Assert.False(shown("r_U_sure_Panel"));
	}

	[Fact]
	public void rating_in_app_pays_once()
	{
		start("main_menu");
		menu.nec_open();
		// A second rating pays nothing: coins reach 650, which is 150 plus a single reward of 500.
		nec.in_app_rate_us();
		nec.in_app_rate_us();
		Assert.Equal(650, pref("total_coins"));
		Assert.Equal("650", text("coins_text"));
		Assert.True(shown("recieved_coins"));
		nec.recived_btn_ok();
		Assert.False(shown("recieved_coins"));
	}

	[Fact]
	public void item_store_sells_items_for_coins()
	{
		start("main_menu", ("total_coins", 1000), ("medic_pack_count", 1), ("air_strike_count", 0));
		menu.store_open();
		Host.frame();
		// Item 1 is selected first so that its panel and specs are shown before buying.
		store.button_item_clicked(1);
		Assert.True(shown("store_item_1") && shown("store_item_specs_1"));
		// After this purchase step, the medic buy button is still on show when the assertion runs.
		store.buy_medic_pack(1);
		Assert.True(shown("btnBuyMedic"));
		store.btnBuyMedicSpec();
		store.buy_rocket_pack(0);
		store.btnBuyJetSpec();
		// From 1000 coins, the medic and rocket purchases together spend 900. Medic packs go from
		// 1 to 8 and air strikes from 0 to 3.
		Assert.Equal(100, pref("total_coins"));
		Assert.Equal(8, pref("medic_pack_count"));
		Assert.Equal(3, pref("air_strike_count"));
		Assert.Equal("8", text("medic_pack_count_label"));
		// Opening the coin shop from the store hides the pending medic buy button.
		store.openNEC();
		Assert.True(shown("nec_panel"));
		Assert.False(shown("btnBuyMedic"));
		obj("nec_panel").SetActive(false);
		store.buy_medic_pack(0);
		store.open_nec_panel();
		Assert.True(shown("nec_panel"));
		Assert.False(shown("btnBuyMedic"));
		store.prev_panel_store(obj("main_menu_panel"));
		Assert.False(shown("store_panel"));
		menu.store_open();
		store.buy_medic_pack(0);
		store.back_pressed();
		Assert.False(shown("store_panel") || shown("btnBuyMedic"));
		menu.store_open();
		store.play_btn_pressed();
		Host.frame();
		Assert.Equal("1", scene());
	}

	[Fact]
	public void video_replaces_the_menu_after_its_fade()
	{
		start("main_menu");
		// The fade image shows at once. After 1.25 seconds the menu and music are hidden and the
		// video frame plays.
		menu.StreamVideo();
		Assert.True(shown("fadeIMG"));
		Host.run(1.25f);
		Assert.False(shown("main_menu_panel") || shown("music") || shown("fadeIMG"));
		Assert.True(shown("VideoFrame") && Stream.is_Playing_Video);
		menu.StopVideoStream();
		Assert.True(shown("main_menu_panel") && shown("music"));
		Assert.False(shown("VideoFrame"));
	}

	[Fact]
	public void unlock_all_episodes_needs_a_paid_answer()
	{
		start("main_menu");
		menu.Unlock_Episodes();
		Assert.True(shown("unlockAllEpisodes"));
		// Without a paid answer, the unlocked level stays at 1. Once paid, it becomes 20 and the
		// panel closes.
		menu.unlock_Episodes_Btn_Pressed();
		Assert.Equal(1, game_data.Instance.get_level_no());
		menu.close_Unlcok_allEpisode_Panel();
		Assert.False(shown("unlockAllEpisodes"));
		billing.answers_paid = true;
		menu.unlock_Episodes_Btn_Pressed();
		Assert.Equal(20, game_data.Instance.get_level_no());
		Assert.False(shown("unlockAllEpisodes"));
	}

	[Fact]
	public void fighter_slideshow_wraps()
	{
		start("main_menu");
		menu.ShowImage(1);
		// Every 3 seconds the slideshow advances one image, so starting at image 1 it goes to
		// image 2 and then wraps to image 0.
		Host.run(3f);
		Assert.True(shown("fighter_image_2"));
		Assert.False(shown("fighter_image_1"));
		Host.run(3f);
		Assert.True(shown("fighter_image_0"));
	}

	[Fact]
	public void ads_reach_the_ads_service()
	{
		start("main_menu");
		menu.show_ads();
		menu.show_ads_dev();
		// Both ad calls reach the same service, giving a count of 2. Removing ads goes through
		// billing instead.
		Assert.Equal(2, billing.ads_shown);
		get<header_panel>("header").no_ads();
		Assert.Equal("buy_remove_ads", billing.last_request);
	}
}
