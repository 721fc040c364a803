// The rules, branches and error paths the scenes rest on, related cases grouped.
using UnityEngine;
using Xunit;
using static world;

public class rules_tests
{
	[Fact]
	public void exit_offers_share_want_to_rate_once_or_quits()
	{
		// Each start sets up a separate scenario. With an earlier rating on record, exit offers
		// sharing, and closing it quits.
		start("main_menu", ("rate_us_pressed", 1));
		menu.exit();
		Assert.True(shown("share_panel"));
		menu.close_share_btn();
		Assert.True(Host.quit_asked);

		start("main_menu", ("yes_no_rate_us", -1));
		menu.exit();
		Assert.True(shown("want_to_rate"));
		// A yes answer stores 1 and opens the rating panel.
		menu.yes_or_no(1);
		Assert.Equal(1, pref("yes_no_rate_us"));
		Assert.True(shown("rate_us_panel"));
		// Even with the answer reset to -1, a second exit quits instead of asking again.
		PlayerPrefs.SetInt("yes_no_rate_us", -1);
		menu.exit();
		Assert.True(Host.quit_asked);

		start("main_menu", ("yes_no_rate_us", -1));
		menu.exit();
		// A no answer stores 0 and quits straight away.
		menu.yes_or_no(0);
		Assert.Equal(0, pref("yes_no_rate_us"));
		Assert.True(Host.quit_asked);
	}

	[Fact]
	public void splash_hides_only_at_alpha_two_tenths_or_less()
	{
		start("main_menu");
		var splash = image("Splash_Screen");
		// An alpha of 0.21 keeps the splash visible and 0.2 hides it, so the boundary itself
		// counts as hidden.
		splash.color = new Color(1, 1, 1, 0.21f);
		Host.frame();
		Assert.True(shown("Splash_Screen"));
		splash.color = new Color(1, 1, 1, 0.2f);
		Host.frame();
		Assert.False(shown("Splash_Screen"));
	}

	[Fact]
	public void weapons_wrap_around_both_ways()
	{
		start("main_menu", ("ist_weapon_no", 4));
		menu.Weapons_Btn_Pressed();
		var w = get<New_Weapon_Selection>("Weapon_Selection");
		// The cycle wraps: next from weapon 4 goes to weapon 1, and prev from weapon 1 goes back
		// to 4.
		w.next_character_btn_click();
		Assert.True(shown("gun_1"));
		w.prev_character_btn_click();
		Assert.True(shown("gun_4"));
		Assert.False(shown("gun_1"));
	}

	[Fact]
	public void too_few_coins_in_every_store_buys_nothing()
	{
		start("main_menu", ("total_coins", 50));
		menu.Weapons_Btn_Pressed();
		var w = get<New_Weapon_Selection>("Weapon_Selection");
		w.ShowWeapon(4);
		// With only 50 coins, weapon 4 stays locked, no unlock key is written and the
		// not-enough-coins panel appears.
		w.buy_character(get<UnityEngine.UI.Text>("price_4"));
		Assert.True(shown("not_enough_coins"));
		Assert.False(shown("weapon_model_4"));
		Assert.False(PlayerPrefs.HasKey("Weapons_unlocked_4"));

		menu.store_open();
		var store = get<store_selection>("store_panel");
		store.buy_medic_pack(0);
		store.btnBuyMedicSpec();
		Assert.True(shown("nec_panel"));
		// The coin shop is closed between attempts so that each assertion sees the panel reopened
		// by the purchase before it.
		obj("nec_panel").SetActive(false);
		store.buy_air_strike_pack(0);
		store.btnBuyAirstrike();
		Assert.True(shown("nec_panel"));
		obj("nec_panel").SetActive(false);
		store.buy_rocket_pack(0);
		store.btnBuyJetSpec();
		Assert.True(shown("nec_panel"));
		Assert.Equal(50, pref("total_coins"));
		Assert.Equal(1, pref("medic_pack_count"));
		// Nothing was bought, so the counts are still the first-launch values: 1 medic pack and 3
		// air strikes.
		Assert.Equal(3, pref("air_strike_count"));
	}

	[Fact]
	public void paid_life_waits_on_the_coin_panel_and_fails_when_time_runs_out()
	{
		start("1", ("total_coins", 4999));
		Host.frame();
		var combat = get<PlayerCombat>("Player");
		combat.Enemy_BulletHit(100f);
		combat.Enemy_BulletHit(5f);
		Host.run(1f);
		// The life is offered one second after the two hits. Even with 4999 coins the paid life
		// opens the coin panel and leaves the coins unchanged.
		gui.Give_The_Life();
		Assert.True(shown("nec_panel"));
		Assert.Equal(4999, pref("total_coins"));
		Host.run(5f);
		Assert.Equal(0.8f, image("life_Content").fillAmount, 2);
		gui.Back_Of_Nec_Panel_Pressed();
		// With the time scale at zero, five more seconds leave the life fill at 0.8, so the
		// countdown follows scaled time.
		Time.timeScale = 0;
		Host.run(5f);
		Assert.Equal(0.8f, image("life_Content").fillAmount, 2);
		// The time scale is restored so that the remaining 4.1 seconds can run out the timer and
		// end the level as failed.
		Time.timeScale = 1;
		Host.run(4.1f);
		Assert.False(shown("get_A_Life"));
		Assert.True(shown("level_fail_panel"));
		Assert.True(GameManager.is_game_ended);
	}

	[Fact]
	public void rank_rises_at_most_one_step_at_its_threshold()
	{
		start("1", ("rank_value", 0), ("current_rank", 0));
		Host.frame();
		// From rank 0 with value 0, one win reaches rank 1 and the percentage is 0.
		gui.game_ended(true);
		Host.run(0.5f);
		Assert.Equal(1, pref("current_rank"));
		Assert.Equal(0.0f, PlayerPrefs.GetFloat("percentage"), 3);

		start("1", ("rank_value", 11), ("current_rank", 2), ("levels_unlocked", 3));
		Host.frame();
		// From value 11 at rank 2, the win adds 8 to reach 19 and rank 3. The stored percentage is
		// 0.1875.
		gui.game_ended(true);
		Host.run(0.5f);
		Assert.Equal(19, pref("rank_value"));
		Assert.Equal(3, pref("current_rank"));
		Assert.Equal(0.1875f, PlayerPrefs.GetFloat("percentage"), 3);

		// A value of 100 still raises rank 1 by only one step, to 2.
		start("1", ("rank_value", 100), ("current_rank", 1));
		Host.frame();
		gui.game_ended(true);
		Host.run(0.5f);
		Assert.Equal(2, pref("current_rank"));
	}

	[Fact]
	public void replaying_an_earlier_level_keeps_progress_but_still_pays_and_ranks()
	{
		start("1", ("levels_unlocked", 5), ("total_coins", 10));
		// Level 2 is replayed while 5 levels are unlocked, and the scene is reloaded so that it
		// picks up that level.
		game_data.Instance.level_no = 2;
		Host.load_scene("1");
		frames(2);
		GameManager.total_enemies_killed = 3;
		// Unlocked levels stay at 5. Three kills pay 6 coins (10 to 16), which is 2 per kill, and
		// give a rank value of 6.
		gui.game_ended(true);
		Assert.Equal(5, game_data.Instance.get_level_no());
		Assert.Equal(16, pref("total_coins"));
		Assert.Equal(6, pref("rank_value"));
	}

	[Fact]
	public void hero_and_boss_pictures_follow_their_numbers()
	{
		string[] names = { "Peter", "John", "Robert", "Spidiie" };
		for (int n = 1; n <= 4; n++)
		{
			start("1", ("ist_weapon_no", n));
			// Weapon n maps to name n-1 and sprite hero_(n-1). Weapon 5 is out of range and leaves
			// the text empty and the sprite null.
			Assert.Equal(names[n - 1], text("HeroNameText"));
			Assert.Equal("hero_" + (n - 1), image("HeroPotrait").sprite.name);
		}
		start("1", ("ist_weapon_no", 5));
		Assert.Equal("", text("HeroNameText"));
		Assert.Null(image("HeroPotrait").sprite);

		for (int level = 1; level <= 5; level++)
		{
			game_data.Instance.level_no = level;
			gui.Show_Boss_Image();
			Assert.Equal("boss_" + (level - 1), image("BossPotrait").sprite.name);
		}
		// Level 6 uses the last boss image, boss_4, just as level 5 does.
		game_data.Instance.level_no = 6;
		gui.Show_Boss_Image();
		Assert.Equal("boss_4", image("BossPotrait").sprite.name);
	}

	[Fact]
	public void volume_steps_stop_at_the_ends_and_mute_starts_from_the_saved_value()
	{
		// Both volumes start outside 0 to 1. Plus and minus leave them unchanged, and the music
		// fill stays at 0.5.
		start("main_menu", ("music_value", 1.1f), ("sound_value", -0.1f), ("Sound", "yes"));
		menu.music_clicked_plus(image("music_fill"));
		menu.sound_clicked_min(image("sound_fill"));
		Assert.Equal(1.1f, PlayerPrefs.GetFloat("music_value"));
		Assert.Equal(-0.1f, PlayerPrefs.GetFloat("sound_value"));
		Assert.Equal(1.1f, GameManager.music_volume);
		Assert.Equal(0.5f, image("music_fill").fillAmount);

		start("1", ("Sound", "yes"));
		// In gameplay, Sound starts as "yes", so one click flips it to "no". Music has no saved
		// value, and one click sets it to "yes".
		gui.game_pause();
		gui.sound_clicked(obj("sound_btn"));
		Assert.Equal("no", PlayerPrefs.GetString("Sound"));
		Assert.Equal("sound_unmuted", image("sound_btn").sprite.name);
		gui.music_clicked(obj("music_btn"));
		Assert.Equal("yes", PlayerPrefs.GetString("Music"));
		Assert.Equal("music_muted", image("music_btn").sprite.name);
	}

	[Fact]
	public void rate_and_share_prompts_alternate_and_stop()
	{
		start("1", ("rate_us_pressed", 1));
		// With an earlier rating on record, the first check shows no prompt and the second shows
		// the share prompt.
		gui.check_is_heyzap_avail();
		Assert.False(shown("share_us_panel") || shown("rate_us_panel"));
		gui.check_is_heyzap_avail();
		Assert.True(shown("share_us_panel"));
		// Once the share prompt flag is set, two more checks show no share prompt.
		PlayerPrefs.SetInt("share_us_propmt", 1);
		gui.check_is_heyzap_avail();
		gui.check_is_heyzap_avail();
		Assert.False(shown("share_us_panel"));
		gui.yes_or_no(0);
		Assert.Equal(0, pref("yes_no_rate_us"));
		gui.yes_or_no(1);
		Assert.Equal(1, pref("yes_no_rate_us"));
	}

	[Fact]
	public void gunman_patrols_the_middle_points_in_order()
	{
		start("1");
		var ai = get<Enemy_Gun_AI>("gunman_0");
		var gunman = obj("gunman_0");
		// Every 5 seconds the gunman ends within 0.2 units of points 1, 2 and 3 in turn and then
		// returns to 1. Assign_New_Target moves him on to the next point.
		foreach (int point in new[] { 1, 2, 3, 1 })
		{
			Host.run(5f);
			Assert.True(Vector3.Distance(gunman.transform.position, obj("gunman_0_point_" + point).transform.position) <= 0.2f);
			ai.Assign_New_Target();
		}
	}

	[Fact]
	public void soldiers_ignore_far_blasts_and_truncate_damage()
	{
		start("1");
		Host.frame();
		var soldier = get<enemy_controller>("soldier");
		// A blast 100 units away does nothing. Damage of 12.9 counts as 12, which leaves 0.88 of
		// the bar, and is not enough to kill.
		soldier.explode(new Vector3(100, 0, 0));
		soldier.damage_is(12.9f);
		Assert.Equal(0.88f, image("soldier_health").fillAmount, 3);
		Assert.False(get<Animation>("soldier").IsPlaying("die"));
		soldier.damage();
		Assert.True(get<Animation>("soldier").IsPlaying("die"));

		var damage = get<enemy_damage>("wanderer");
		// Damage of 0.9 counts as 0, so the bar stays full.
		damage.damage_is(0.9f);
		Assert.Equal(1f, image("wanderer_health").fillAmount);
		damage.die_with_building();
		Assert.True(damage.is_dead);
		// Even after the wanderer is already dead, a barrel death still spawns an explosion clone.
		damage.die_with_barrel_explosion();
		Assert.NotNull(obj("air_strike_explosion(Clone)"));
	}

	[Fact]
	public void wanderer_hit_while_walking_reacts_then_attacks()
	{
		start("1");
		Host.run(0.4f);
		var move = get<enemy_movement2>("wanderer");
		var a = get<Animator>("wanderer_model");
		move.request_for_next_pos();
		// The test drives the Animator states by hand: first the hit flag is set, then the
		// reaction flag, and after the run state the wanderer switches from movement to attacking.
		move.hit_play_2();
		Assert.True(a.GetBool("being_hit"));
		a.Play("hit_state");
		frames(2);
		a.Play("walk");
		Host.frame();
		Assert.True(a.GetBool("being_react"));
		a.Play("first_reaction_state");
		frames(2);
		a.Play("run");
		Host.frame();
		Assert.False(move.enabled);
		Assert.True(get<enemy_attacking_1>("wanderer").enabled);
	}

	[Fact]
	public void bullets_without_a_target_wait_out_their_timer_and_only_the_player_is_hit()
	{
		start("1");
		var bullet = Object.Instantiate(get<Enemy_Gun_AI>("gunman_0").bulletPrefab, new Vector3(0, 0, 50), Quaternion.identity);
		// The bullet is given a zero target. Over 4.9 seconds it does not move, and it is gone by
		// 5.1 seconds.
		bullet.GetComponent<enemy_bullet_mover>().target = Vector3.zero;
		// The trigger is fired with the gunman's own collider, so the player's health stays at
		// 100.
		bullet.SendMessage("OnTriggerEnter", obj("gunman_0").AddComponent<Collider>());
		Host.run(4.9f);
		Assert.True(bullet != null);
		Assert.Equal(new Vector3(0, 0, 50), bullet.transform.position);
		Host.run(0.2f);
		Assert.True(bullet == null);
		Assert.Equal(100f, get<PlayerCombat>("Player").health);
	}

	[Fact]
	public void muted_sound_plays_no_coins()
	{
		start("1", ("Sound", "yes"));
		GameManager.total_enemies_killed = 2;
		// Two kills pay 4 coins. With Sound set to "yes", the music source is not playing.
		gui.game_ended(true);
		Host.run(4f);
		Assert.Equal("4", text("game_end_total_coins"));
		Assert.False(get<AudioSource>("music").isPlaying);
	}
}
