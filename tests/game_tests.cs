// What the gameplay scene does, one test each, through the scene as example/ builds it.
using System.Linq;
using UnityEngine;
using Xunit;
using static world;

public class game_tests
{
	/// <summary>
	/// Looked up again on every read rather than stored, so after a restart or a scene reload it
	/// reaches whichever Player the lookup finds at that moment.
	/// </summary>
	PlayerCombat combat { get { return get<PlayerCombat>("Player"); } }
	Animator model(string name) { return get<Animator>(name); }

	/// <summary>
	/// Each pair is a preference key and value, handed to start along with scene "1"; a call with
	/// no pairs gets whatever start does by default.
	/// </summary>
	void play_level(params (string, object)[] prefs)
	{
		start("1", prefs);
		Host.frame();
	}

	[Fact]
	public void hud_shows_the_hero_picked_on_the_menu_and_item_counts()
	{
		// Goes through the menu flow instead of play_level. The character after the first is
		// picked and bought with the price_2 label, and that hero is expected on the HUD as John,
		// with the hero_1 sprite on both images, 3 air strikes and 1 medic kit.
		start("main_menu");
		menu.fighter_btn_pressed();
		var pick = get<New_Weapon_Selection>("Weapon_Selection");
		pick.next_character_btn_click();
		pick.buy_character(get<UnityEngine.UI.Text>("price_2"));
		pick.next_pressed();
		menu.play_btn_presssed();
		frames(2);
		Assert.Equal("John", text("HeroNameText"));
		Assert.Equal("hero_1", image("HeroPotrait").sprite.name);
		Assert.Equal("hero_1", image("HeroImage").sprite.name);
		Assert.Equal("3", text("air_strike_count"));
		Assert.Equal("1", text("medi_kit_count"));
	}

	[Fact]
	public void pause_and_help_stop_time()
	{
		play_level();
		gui.game_pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(shown("pause_panel"));
		// ads_shown counts start_ad and start_ad_dev calls on ads_billing, so pausing must ask for
		// exactly one ad.
		Assert.Equal(1, get<ads_billing>("ads_obj").ads_shown);
		gui.resume_pressed();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(shown("pause_panel"));
		gui.open_help_panel();
		Assert.True(shown("help_panel") && Time.timeScale == 0f);
		gui.resume_help();
		Assert.False(shown("help_panel") || Time.timeScale == 0f);
	}

	[Fact]
	public void win_pays_coins_unlocks_ranks_and_counts_up()
	{
		// Worked numbers: 5 kills are expected to pay 10 coins (100 to 110), and 125 seconds show
		// as 02:05. The level number moves from 1 to 2, and rank_value moves from 6 to 10.
		play_level(("total_coins", 100), ("rank_value", 6), ("current_rank", 1));
		GameManager.total_enemies_killed = 5;
		gui.time_remain = 125;
		gui.game_ended(true);
		Assert.True(GameManager.is_game_ended);
		Assert.Equal(110, pref("total_coins"));
		Assert.Equal(2, game_data.Instance.get_level_no());
		Assert.Equal(10, pref("rank_value"));
		Assert.True(shown("level_success_panel"));
		Assert.False(shown("ingame_panel"));
		Assert.Equal("02:05", text("game_end_total_time"));
		// The rank and its fill are checked only after half a second, so they change after
		// game_ended returns rather than inside it. The end counters then need 3.5 more seconds to
		// reach 5 kills and 10 coins.
		Host.run(0.5f);
		Assert.Equal(2, pref("current_rank"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("percentage"), 3);
		Host.run(3.5f);
		Assert.Equal("5", text("game_end_enemies_killed"));
		Assert.Equal("10", text("game_end_total_coins"));
		Assert.True(get<AudioSource>("music").isPlaying);
	}

	[Fact]
	public void loss_shows_the_fail_panel_and_its_store()
	{
		play_level();
		// Kept so the end of the test can show that pressing play in the store reloaded the level
		// with a new gui.
		var first = gui;
		gui.game_ended(false);
		Assert.True(shown("level_fail_panel"));
		gui.buy_button_pressed();
		Assert.True(shown("store_panel"));
		Assert.False(shown("level_fail_panel"));
		get<store_selection>("store_panel").play_btn_pressed();
		frames(2);
		Assert.NotSame(first, gui);
		Assert.False(GameManager.is_game_ended || shown("level_fail_panel"));
	}

	/// <summary>
	/// Spawns gunman_0's bullet prefab right on the Player once per hit, then lets a frame pass so
	/// the hits land. With 100 health and 5 lost per hit, as the bullet test shows, 19 hits leave
	/// 5.
	/// </summary>
	void hit_player(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Object.Instantiate(get<Enemy_Gun_AI>("gunman_0").bulletPrefab, obj("Player").transform.position, Quaternion.identity);
		}
		Host.frame();
	}

	[Fact]
	public void paid_life_is_offered_when_health_runs_out()
	{
		// 6000 coins covers the life: 5000 is expected to be charged (6000 to 1000) and health to
		// return to 100. The twentieth hit, which takes health from 5 to 0, is the one that opens
		// get_A_Life.
		play_level(("total_coins", 6000));
		hit_player(19);
		Assert.Equal(5f, combat.health);
		Assert.False(shown("get_A_Life"));
		hit_player(1);
		Assert.True(shown("get_A_Life"));
		// After one second the offer's fill is expected near 0.8 (two decimals), so it runs down
		// while the offer is open.
		Host.run(1f);
		Assert.Equal(0.8f, image("life_Content").fillAmount, 2);
		gui.Give_The_Life();
		Assert.Equal(1000, pref("total_coins"));
		Assert.Equal(100f, combat.health);
		Assert.False(shown("get_A_Life"));
	}

	[Fact]
	public void cooldowns_count_down_and_slow_time()
	{
		play_level();
		// Worked timeline: 1.05 s after the press the label reads 14, and by 15.15 s the fill is 0
		// and the label is empty. Hurricane instead halves Time.timeScale until 14.1 s later, then
		// leaves its button transparent and unclickable.
		gui.Refresh_Magic();
		Assert.Equal(0.5f, image("Magic_Refresh_Content").color.a);
		Host.run(1.05f);
		Assert.Equal("14", text("magic_Time_Remain"));
		Host.run(14.1f);
		Assert.Equal(0f, image("Magic_Refresh_Content").fillAmount);
		Assert.Equal("", text("magic_Time_Remain"));
		gui.Refresh_Hurricane();
		Assert.Equal(0.5f, Time.timeScale);
		Host.run(14.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(image("Hurricane_Refresh_Content").raycastTarget);
		Assert.Equal(0f, image("Hurricane_Refresh_Content").color.a);
	}

	[Fact]
	public void air_strike_spends_one_and_kills_the_enemies()
	{
		// One strike takes one from both the pref and its label (3 to 2). Within 1.1 s both gunmen
		// are destroyed and each kill is counted in both counters.
		play_level(("air_strike_count", 3));
		gui.air_strike_pressed();
		Assert.Equal(2, pref("air_strike_count"));
		Assert.Equal("2", text("air_strike_count"));
		Host.run(1.1f);
		Assert.Null(obj("gunman_0"));
		Assert.Null(obj("gunman_1"));
		Assert.Equal(2, GameManager.total_enemies_killed);
		Assert.Equal(2, EnemyAI.Death_Count_For_Bar);
	}

	[Fact]
	public void medic_kit_restores_health()
	{
		play_level(("medic_pack_count", 1));
		// Health is dropped to 40 first so the kit's refill to 100 can be seen. The second press,
		// with no kits left, is expected to open the store instead.
		combat.health = 40;
		gui.medi_kit_pressed();
		Assert.Equal(100f, combat.health);
		Assert.Equal(0, pref("medic_pack_count"));
		Assert.Equal("0", text("medi_kit_count"));
		gui.medi_kit_pressed();
		Assert.True(shown("store_panel"));
	}

	[Fact]
	public void next_restart_and_home_load_their_scenes()
	{
		// next leads to main_menu with level_no 2 and the level list open. level_btn_pressed(2)
		// then returns to scene "1", which the restart check confirms.
		play_level();
		gui.next_btn_pressed();
		frames(2);
		Assert.Equal("main_menu", scene());
		Assert.Equal(2, game_data.Instance.level_no);
		Assert.True(shown("level_selection_panel"));
		get<main_menu_1>("Canvas").level_btn_pressed(2);
		frames(2);
		var first = gui;
		gui.restart_btn_pressed();
		frames(2);
		Assert.Equal("1", scene());
		Assert.NotSame(first, gui);
		// Time is frozen by hand to check that home resets Time.timeScale to 1 before the menu
		// loads.
		Time.timeScale = 0;
		gui.home_btn_pressed();
		Assert.Equal(1f, Time.timeScale);
		frames(2);
		Assert.True(shown("main_menu_panel"));
		Assert.False(shown("level_selection_panel"));
	}

	[Fact]
	public void after_a_win_the_rate_panel_then_the_share_panel()
	{
		play_level();
		// The first success after the start counts one ad and brings the rate panel 1.5 s later. A
		// second success brings the share panel instead.
		gui.success_effect_completed();
		Assert.Equal(1, get<ads_billing>("ads_obj").ads_shown);
		Host.run(1.5f);
		Assert.True(shown("rate_us_panel"));
		gui.rate_us_clossed();
		Assert.False(shown("rate_us_panel"));
		gui.fb_link();
		gui.simple_rate_us();
		gui.rate_us_pressed();
		Assert.False(shown("rate_us_panel"));
		// simple_rate_us and rate_us_pressed both open the rate link, so the opened URLs are fb,
		// rate, rate, in call order.
		Assert.Equal(new[] { links.fb_link, links.rate_us_link, links.rate_us_link }, Host.opened_urls);
		gui.success_effect_completed();
		Host.run(1.5f);
		Assert.True(shown("share_us_panel"));
		gui.share_add_coins();
		// The share bonus is expected to leave 100 coins, and the same number on the end panel's
		// coin label.
		Assert.Equal(100, pref("total_coins"));
		Assert.Equal("100", text("game_end_total_coins"));
		gui.share_close_btn();
		Assert.False(shown("share_us_panel"));
		// The panel is reopened by hand to check that ok_pressed_share_added_coins also closes it.
		obj("share_us_panel").SetActive(true);
		gui.ok_pressed_share_added_coins();
		Assert.False(shown("share_us_panel"));
		gui.no_ads();
		// answers_paid is never set here, so the purchase only records its request and sends no
		// callback.
		Assert.Equal("buy_remove_ads", get<ads_billing>("ads_obj").last_request);
	}

	[Fact]
	public void reward_video_doubles_the_level_coins()
	{
		// Worked: 5 kills pay 10 on game_ended (100 to 110), and the video pays the level's 10
		// again (120). The label shows the doubled 20.
		play_level(("total_coins", 100));
		GameManager.total_enemies_killed = 5;
		gui.game_ended(true);
		gui.reward_video_add_coins();
		Assert.Equal(120, pref("total_coins"));
		Assert.Equal("20", text("double_coins_text"));
		Assert.True(shown("doubled_panel"));
		gui.ok_pressed_doubled();
		Assert.False(shown("doubled_panel"));
	}

	[Fact]
	public void reload_refills_the_clip()
	{
		play_level();
		// From 7 left, the reload is expected to show a full clip of 30.
		gui.display_bullets(7);
		Assert.Equal("7", text("bullets"));
		gui.reload_btn_pressed();
		Assert.Equal("30", text("bullets"));
	}

	[Fact]
	public void boss_portrait_follows_the_level()
	{
		play_level();
		// level_no is set after the level starts, so Show_Boss_Image reads the current value;
		// level 1 should give boss_0.
		game_data.Instance.level_no = 1;
		gui.Show_Boss_Image();
		Assert.Equal("boss_0", image("BossPotrait").sprite.name);
	}

	[Fact]
	public void clock_runs_from_zero_until_the_end()
	{
		play_level();
		// 59.6 s shows 00:59, so part seconds are dropped, not rounded up. 59.6 + 65.4 = 125 s
		// gives 02:05, and the clock stays there after the end.
		Host.run(59.6f);
		Assert.Equal("00:59", text("time_remain_text"));
		Host.run(65.4f);
		gui.game_ended(true);
		Assert.Equal("02:05", text("game_end_total_time"));
		Host.run(5f);
		Assert.Equal("02:05", text("time_remain_text"));
	}

	[Fact]
	public void rockets_keep_the_smaller_count_and_values_refresh()
	{
		// saved_missiles keeps the smaller of itself and rocket_remaining: 5 against 3 gives 3,
		// then 3 against 9 stays 3.
		play_level(("saved_missiles", 5));
		gui.rocket_remaining = 3;
		gui.check_for_rockets();
		Assert.Equal(3, pref("saved_missiles"));
		gui.rocket_remaining = 9;
		gui.check_for_rockets();
		Assert.Equal(3, pref("saved_missiles"));
		// Set directly in PlayerPrefs, so refresh_values has to re-read the pref to show 7.
		PlayerPrefs.SetInt("air_strike_count", 7);
		gui.refresh_values();
		Assert.Equal("7", text("air_strike_count"));
	}

	[Fact]
	public void hud_toggles()
	{
		play_level();
		gui.make_btns_off();
		Assert.False(shown("pause_btn") || shown("help_btn"));
		gui.make_btns_on();
		Assert.True(shown("pause_btn") && shown("help_btn"));
		// Hiding leaves the joystick unclickable and its handle transparent; showing it brings the
		// alpha back to 1.
		gui.hide_joystick();
		Assert.False(image("touch_joystick").raycastTarget);
		Assert.Equal(0f, image("handle_of_joystick").color.a);
		gui.show_joystick();
		Assert.Equal(1f, image("touch_joystick").color.a);
		gui.DeactiveIngamePanel();
		Assert.False(shown("ingame_panel"));
		gui.setActiveIngamePanel();
		Assert.True(shown("ingame_panel"));
		gui.make_controls_false();
		Assert.False(shown("controls") || shown("joyPad"));
	}

	[Fact]
	public void in_game_store_pauses_and_updates_the_hud()
	{
		// With no strikes left, pressing air strike is expected to open the store and freeze time
		// a frame later. Pack 0 then costs 150 (200 to 50) and gives one strike.
		play_level(("total_coins", 200), ("air_strike_count", 0));
		gui.air_strike_pressed();
		Host.frame();
		Assert.Equal(0f, Time.timeScale);
		var store = get<store_selection>("store_panel");
		store.buy_air_strike_pack(0);
		store.btnBuyAirstrike();
		Assert.Equal("1", text("air_strike_count"));
		Assert.Equal(50, pref("total_coins"));
		store.play_btn_pressed();
		Assert.True(shown("ingame_panel"));
		Assert.False(shown("store_panel"));
		Assert.Equal(1f, Time.timeScale);
		// A fresh level checks the same for the medic kit, whose press is expected to open the
		// store.
		play_level();
		gui.medi_kit_pressed();
		Host.frame();
		Assert.True(shown("store_panel"));
		Assert.Equal(0f, Time.timeScale);
		get<store_selection>("store_panel").play_btn_pressed();
		Assert.False(shown("store_panel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void top_down_run_and_back()
	{
		// TD_RunTo_Next_Part(1) comes before StartRunning to pick the target part. During the run
		// the HUD, colliders, sword trail, movement, combat and gravity are all off.
		play_level();
		var player = obj("Player");
		var mode = get<Player_TopDownMode>("Player");
		mode.TD_RunTo_Next_Part(1);
		mode.StartRunning();
		Host.frame();
		Assert.False(shown("ingame_panel") || shown("sword_trail") || shown("backCollider") || shown("side_collider_left"));
		Assert.Equal(0f, image("touch_joystick").color.a);
		Assert.True(model("player_model").GetBool("UndrawSword"));
		Assert.False(get<PlayerMovement>("Player").enabled || get<PlayerCombat>("Player").enabled || get<Rigidbody>("Player").useGravity);
		// Cleared by hand so the end can show that arriving sets can_Shoot again.
		PlayerCombat.can_Shoot = false;
		// By 4.5 s the run has switched from run_path_0 to run_path_1. By 9.5 s the Player is
		// within 1 unit of next_position_1 and everything is back on, with hand_weapon_1 out.
		Host.run(4.5f);
		Assert.True(shown("run_path_1"));
		Assert.False(shown("run_path_0"));
		Host.run(5f);
		Assert.True(Vector3.Distance(player.transform.position, obj("next_position_1").transform.position) <= 1f);
		Assert.False(shown("run_path_1"));
		Assert.True(shown("ingame_panel") && shown("side_collider_left") && shown("backCollider") && shown("hand_weapon_1"));
		Assert.True(get<PlayerMovement>("Player").enabled && get<PlayerCombat>("Player").enabled && get<Rigidbody>("Player").useGravity);
		Assert.True(PlayerCombat.can_Shoot);
	}

	[Fact]
	public void weapon_equip_carries_the_saved_weapon()
	{
		// ist_weapon_no picks the pair of carried and hand weapons used. Weapon 3 starts carried,
		// shows in hand, then goes back.
		play_level(("ist_weapon_no", 3));
		Assert.True(shown("carried_weapon_3"));
		Assert.False(shown("hand_weapon_3"));
		get<weapon_equip>("Player").Show_The_Weapon();
		Assert.True(shown("hand_weapon_3"));
		Assert.False(shown("carried_weapon_3"));
		get<weapon_equip>("Player").Hide_Weapon();
		Assert.True(shown("carried_weapon_3"));
	}

	[Fact]
	public void gunman_patrols_then_all_gunmen_run_and_shoot()
	{
		play_level();
		var gunman = obj("gunman_0");
		// Within 2 s gunman_0 is expected to reach its first patrol point and pose.
		Host.run(2f);
		Assert.True(Vector3.Distance(gunman.transform.position, obj("gunman_0_point_1").transform.position) <= 0.2f);
		Assert.True(model("gunman_model_0").GetBool("pose"));
		// Moving the Player to (22, 0, 0) is expected to set both gunmen running, not just one.
		// Within 4 s gunman_0 is at point_4 and shooting.
		obj("Player").transform.position = new Vector3(22, 0, 0);
		Host.frame();
		Assert.True(model("gunman_model_0").GetBool("run") && model("gunman_model_1").GetBool("run"));
		Host.run(4f);
		Assert.True(Vector3.Distance(gunman.transform.position, obj("gunman_0_point_4").transform.position) <= 0.2f);
		Assert.True(model("gunman_model_0").GetBool("shoot"));
		// A direct Shoot is expected to add exactly one bullet.
		get<Enemy_Gun_AI>("gunman_0").Shoot();
		Assert.Equal(1, count<enemy_bullet_mover>());
	}

	/// <summary>
	/// Turns the wanderer from walking into the cover shooter. Wandering is disabled and shooting
	/// enabled, a frame passes, then it is sent to cover_0 with index 0.
	/// </summary>
	enemy_attacking_1 take_cover()
	{
		play_level();
		get<enemy_movement2>("wanderer").enabled = false;
		var shooter = get<enemy_attacking_1>("wanderer");
		shooter.enabled = true;
		Host.frame();
		shooter.next_pos_is(obj("cover_0").transform, 0);
		return shooter;
	}

	/// <summary>
	/// Forces the animator into a state and holds it there for a number of frames, so tests can
	/// step the animation states by hand.
	/// </summary>
	void enter(Animator a, string state, int stay)
	{
		a.Play(state);
		frames(stay);
	}

	[Fact]
	public void cover_shooter_runs_shoots_and_crouches()
	{
		var shooter = take_cover();
		var a = model("wanderer_model");
		Host.run(0.2f);
		// A hit while running should hold the shooter in place through hit_state, and it moves
		// again once back in idle.
		shooter.play_hit_2();
		var at = obj("wanderer").transform.position;
		enter(a, "hit_state", 8);
		Assert.Equal(at, obj("wanderer").transform.position);
		enter(a, "idle", 2);
		Assert.NotEqual(at, obj("wanderer").transform.position);
		Assert.False(a.GetBool("being_hit"));
		Host.run(1.5f);
		Assert.True(a.GetBool("attack") && a.GetBool("shoot"));
		a.Play("shooting_state");
		Host.frame();
		// The muzzle flash is expected only from the third frame in shooting_state, not the first.
		Assert.False(shown("wanderer_muzzle"));
		frames(2);
		Assert.True(shown("wanderer_muzzle"));
		frames(7);
		Assert.True(count<enemy_bullet_mover>() >= 5);
		// All bullets, sorted by name; at least one must be aimed at the Player's position.
		var fifth = Object.FindObjectsOfType(typeof(enemy_bullet_mover)).Cast<enemy_bullet_mover>().OrderBy(b => b.name).ToList();
		Assert.Contains(fifth, b => b.target == obj("Player").transform.position);
		// Capped at 8 rounds so the loop ends even if attack never clears. The shooter should stop
		// attacking after some rounds and resume after one crouch.
		for (int i = 0; i < 8 && a.GetBool("attack"); i++)
		{
			enter(a, "idle", 2);
			enter(a, "shooting_state", 10);
		}
		Assert.False(a.GetBool("attack"));
		enter(a, "idle", 2);
		enter(a, "crouch_state", 10);
		enter(a, "idle", 2);
		Assert.True(a.GetBool("attack"));
		shooter.play_hit_2();
		Assert.True(a.GetBool("being_hit"));
		Host.run(0.25f);
		Assert.False(a.GetBool("being_hit"));
		// A new cover target followed by stop_movement must leave the shooter still for half a
		// second.
		shooter.next_pos_is(obj("cover_1").transform, 1);
		shooter.stop_movement();
		at = obj("wanderer").transform.position;
		Host.run(0.5f);
		Assert.Equal(at, obj("wanderer").transform.position);
	}

	[Fact]
	public void active_soldier_fires_once_a_shooting_state()
	{
		play_level();
		// active_soldier starts unparented. The first next_pos_is is cancelled by stop_movement,
		// so it stays at (8, 0, 12). The second is left running and reaches attack within 3 s.
		Assert.Null(obj("active_soldier").transform.parent);
		var sol = get<enemy_attacking_active_sol>("active_soldier");
		sol.next_pos_is(obj("cover_1").transform, 0);
		sol.stop_movement();
		Host.run(0.5f);
		Assert.Equal(new Vector3(8, 0, 12), obj("active_soldier").transform.position);
		sol.next_pos_is(obj("cover_1").transform, 0);
		Host.run(3f);
		var a = model("active_soldier_model");
		Assert.True(a.GetBool("attack"));
		// One bullet per entry into shooting_state: ten frames there give one, and re-entering
		// after idle gives a second.
		enter(a, "shooting_state", 10);
		Assert.Equal(1, count<enemy_bullet_mover>());
		enter(a, "idle", 2);
		enter(a, "shooting_state", 2);
		Assert.Equal(2, count<enemy_bullet_mover>());
	}

	[Fact]
	public void enemy_bullet_flies_to_its_target_and_hurts_the_player()
	{
		play_level();
		var prefab = get<Enemy_Gun_AI>("gunman_0").bulletPrefab;
		// Going from (0, 0, 10) to (0, 5, 10), it lands exactly on target in 6 frames and is
		// destroyed the frame after.
		var bullet = Object.Instantiate(prefab, new Vector3(0, 0, 10), Quaternion.identity).GetComponent<enemy_bullet_mover>();
		bullet.target = new Vector3(0, 5, 10);
		frames(6);
		Assert.Equal(new Vector3(0, 5, 10), bullet.transform.position);
		Host.frame();
		Assert.True(bullet == null);
		var hit = Object.Instantiate(prefab, new Vector3(0, 0, 10), Quaternion.identity);
		// The trigger is sent by hand with the Player's collider. The bullet is destroyed and
		// takes 5 health, 100 to 95.
		hit.SendMessage("OnTriggerEnter", obj("Player").GetComponent<Collider>());
		Host.frame();
		Assert.True(hit == null);
		Assert.Equal(95f, combat.health);
	}

	[Fact]
	public void legacy_soldier_takes_damage_and_dies()
	{
		play_level();
		var soldier = get<enemy_controller>("soldier");
		// The legacy soldier uses the Animation component: shoot while shooting, then explode_die
		// at speed 0.8 after explode.
		soldier.start_shooting();
		Assert.True(get<Animation>("soldier").IsPlaying("shoot"));
		soldier.damage_is(30.9f);
		Assert.Equal(0.7f, image("soldier_health").fillAmount, 3);
		soldier.explode(new Vector3(-6, 0, 30));
		Assert.True(get<Animation>("soldier").IsPlaying("explode_die"));
		Assert.Equal(0.8f, get<Animation>("soldier")["explode_die"].speed);
		// Once it is exploding, further damage keeps explode_die playing, and an air strike spawns
		// no explosion for it.
		soldier.damage();
		Assert.True(get<Animation>("soldier").IsPlaying("explode_die"));
		soldier.die_with_air_strike();
		Assert.Null(obj("air_strike_explosion(Clone)"));
		var para = get<enemy_controller>("paratrooper");
		// The paratrooper starts at height 50. An air strike drops the parachute, turns gravity on
		// and spawns the explosion after a frame.
		Assert.Equal(50f, para.transform.position.y);
		para.die_with_air_strike();
		Host.frame();
		Assert.False(shown("parachute"));
		Assert.True(get<Rigidbody>("paratrooper").useGravity);
		Assert.NotNull(obj("air_strike_explosion(Clone)"));
	}

	[Fact]
	public void soldier_health_bleeds_reacts_and_dies()
	{
		play_level();
		var damage = get<enemy_damage>("wanderer");
		Host.run(0.5f);
		// Worked: 30 damage leaves a 0.7 fill and starts the hit reaction with blood. 80 more
		// kills it: it is retagged dead_soldier, its wandering stops and the sound plays.
		damage.damage_is(30f);
		Assert.Equal(0.7f, image("wanderer_health").fillAmount, 3);
		Assert.True(model("wanderer_model").GetBool("being_hit"));
		Assert.NotNull(obj("blood(Clone)"));
		damage.damage_is(80f);
		var wanderer = obj("wanderer");
		Assert.Equal("dead_soldier", wanderer.tag);
		Assert.True(model("wanderer_model").GetBool("dead"));
		Assert.False(get<enemy_movement2>("wanderer").enabled);
		Assert.True(get<AudioSource>("interactive_sound").isPlaying);
		// The body is removed between 4.9 and 5.1 s of Host.run after death.
		Host.run(4.9f);
		Assert.NotNull(obj("wanderer"));
		Host.run(0.2f);
		Assert.Null(obj("wanderer"));
	}

	[Fact]
	public void air_strike_and_golden_shot_on_a_soldier()
	{
		var shooter = take_cover();
		var damage = get<enemy_damage>("wanderer");
		// The golden shot must freeze the soldier for at least half a second. The air strike then
		// marks it dead, disables its shooter and spawns the explosion.
		damage.golden_shot_stop_navmesh_agent();
		var at = obj("wanderer").transform.position;
		Host.run(0.5f);
		Assert.Equal(at, obj("wanderer").transform.position);
		damage.die_with_air_strike();
		Assert.True(damage.is_dead);
		Assert.False(shooter.enabled);
		Assert.NotNull(obj("air_strike_explosion(Clone)"));
	}

	[Fact]
	public void wanderer_walks_its_points_then_attacks()
	{
		play_level();
		var a = model("wanderer_model");
		var wanderer = obj("wanderer");
		// Points 0, 1, 2 and back to 0, each leg within a second. After each arrival the test
		// drives idle then walk to release the next leg.
		foreach (var point in new[] { 0, 1, 2, 0 })
		{
			Host.run(1f);
			Assert.True(Vector3.Distance(wanderer.transform.position, obj("wander_point_" + point).transform.position) <= 0.2f);
			enter(a, "idle_state", 2);
			enter(a, "walk", 1);
		}
		Host.run(1f);
		enter(a, "idle_state", 2);
		// Called from idle, start_action swaps the walking component for the attacking one.
		get<enemy_movement2>("wanderer").start_action();
		Assert.False(get<enemy_movement2>("wanderer").enabled);
		Assert.True(get<enemy_attacking_1>("wanderer").enabled);
	}

	[Fact]
	public void encounter_fades_slows_and_sets_the_enemy_shooting()
	{
		play_level();
		Host.frame();
		// The encounter shows the fade, slows time to 0.2 and disables MouseLook. Shooting starts
		// between 4.9 and 5.1 s later, with the weapon put back and the fade gone.
		get<enemy_effect_controller>("effect").start_the_effect(get<Animation>("soldier"));
		Assert.True(shown("fade"));
		Assert.Equal(0.2f, Time.timeScale);
		Assert.False(get<MouseLook>("Player").enabled);
		Host.run(4.9f);
		Assert.False(get<Animation>("soldier").IsPlaying("shoot"));
		Host.run(0.2f);
		Assert.True(get<Animation>("soldier").IsPlaying("shoot"));
		Assert.True(shown("carried_weapon_1"));
		Assert.False(shown("hand_weapon_1") || shown("fade"));
		// Triggering it a second time must bring the fade back almost opaque within a frame, with
		// nothing in Host.errors.
		get<enemy_effect_controller>("effect").start_the_effect(get<Animation>("soldier"));
		Host.frame();
		Assert.True(image("fade").color.a > 0.9f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void grenade_kills_the_enemies_near_it()
	{
		play_level();
		// gunman_1 is moved 700 units away to stay outside the blast. The grenade at the origin
		// goes off between 0.95 and 1.05 s.
		obj("gunman_1").transform.position = new Vector3(700, 0, 0);
		var grenade = Object.Instantiate(get<store_item_controller>("store_item_controller").gernade, Vector3.zero, Quaternion.identity);
		Host.run(0.95f);
		Assert.NotNull(obj("gunman_0"));
		Host.run(0.1f);
		Assert.Null(obj("gunman_0"));
		Assert.NotNull(obj("gunman_1"));
		Assert.True(grenade == null);
		// Two explosion effects are expected, one of them at (0, 1, 0), one unit above where the
		// grenade was placed.
		var effects = Host.scene_objects().Where(g => g.name == "explosion(Clone)").ToList();
		Assert.Equal(2, effects.Count);
		Assert.Contains(effects, e => e.transform.position == new Vector3(0, 1, 0));
	}
}
