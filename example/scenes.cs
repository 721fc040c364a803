// The host's part: builds the two scenes the scripts expect, as Unity's scene files would, with the
// objects, tags, components and assigned fields; art is blank sprites. Where a spawner or an animation
// would call a script, the builder or a small host-side clip below does it.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Host.load_scene while Host.building is set, so nothing made here gets
/// Awake, OnEnable or Start until the whole scene exists and load_scene refreshes its roots.
/// </summary>
public static class scenes
{
	public static void register()
	{
		Host.register_scene("main_menu", main_menu);
		Host.register_scene("1", gameplay);
	}

	/// <summary>
	/// The offset is from the parent's world position, so y 1.5 under a parent at (30, 0, 0) gives
	/// (30, 1.5, 0); the parent is attached before the position is set, and a null tag leaves
	/// "Untagged".
	/// </summary>
	static GameObject obj(string name, string tag = null, bool active = true, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		g.SetActive(active);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
		return g;
	}

	static GameObject with_image(GameObject g) { g.AddComponent<Image>(); return g; }
	static Text text(string name, string value = "") { var t = obj(name).AddComponent<Text>(); t.text = value; return t; }
	static GameObject[] many(string name, int count, bool active = false, GameObject parent = null)
	{
		return Enumerable.Range(0, count).Select(i => obj(name + "_" + i, null, active, parent)).ToArray();
	}
	static Sprite[] sprites(string name, int count) { return Enumerable.Range(0, count).Select(i => new Sprite(name + "_" + i)).ToArray(); }

	// Each public GameObject, Text, Image or Slider field left unassigned gets the scene object of
	// that name, made if missing: GameObjects start hidden, widgets shown.
	static T fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields already set are kept, so each builder assigns its own values before calling
			// fill.
			if (f.GetValue(c) != null) continue;
			// Lookup is by exact field name over every scene object, shown or hidden, and the
			// first one made wins; objects made here are found by later fills too, so same-named
			// fields on different components share one object.
			GameObject g = Host.scene_objects().FirstOrDefault(o => o.name == f.Name);
			// Fields of any other type, such as AudioClip or int, are left as they are.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, g ?? obj(f.Name, null, false));
			else if (f.FieldType == typeof(Text)) f.SetValue(c, g?.GetComponent<Text>() ?? text(f.Name));
			else if (f.FieldType == typeof(Image)) f.SetValue(c, g?.GetComponent<Image>() ?? with_image(obj(f.Name)).GetComponent<Image>());
			else if (f.FieldType == typeof(Slider)) f.SetValue(c, g?.GetComponent<Slider>() ?? obj(f.Name).AddComponent<Slider>());
		}
		return c;
	}

	/// <summary>
	/// Both scenes start with these; a null music_tag leaves the music object Untagged, and its
	/// AudioClip fields stay null after fill.
	/// </summary>
	static void common(string music_tag)
	{
		obj("ads_obj", "ads_obj").AddComponent<ads_billing>();
		obj("share").AddComponent<Share>();
		obj("banner", "custom_banner");
		// The panel starts hidden, so loading_scene gets no Awake until it is shown; Program can
		// still call it, since Host.find falls back to hidden objects.
		obj("loading_panel", null, false).AddComponent<loading_scene>();
		var music = obj("music", music_tag);
		music.AddComponent<AudioSource>();
		fill(music.AddComponent<sound_manager>());
	}

	static GameObject mute_buttons(string panel_name)
	{
		// The returned panel starts hidden; its two shown child buttons each carry the Image that
		// mute_button sets its sprite on.
		var panel = obj(panel_name, null, false);
		foreach (var kind in new[] { "music", "sound" })
		{
			var mute = with_image(obj(kind + "_btn", null, true, panel)).AddComponent<mute_button>();
			mute.muted = new Sprite(kind + "_muted");
			mute.unmuted = new Sprite(kind + "_unmuted");
		}
		return panel;
	}

	static GameObject nec_panel(GameObject canvas, GameObject character_panel, GameObject settings)
	{
		var nec = obj("nec_panel", null, false);
		var n = nec.AddComponent<nec_selection>();
		n.canvas = canvas;
		n.character_selection_panel = character_panel;
		n.settings_panel = settings;
		n.not_available_rate_us = new Sprite("not_available_rate_us");
		n.rate_us_in_app_image = with_image(obj("rate_us_in_app_image", null, true, nec));
		// These and the two text arrays below are parallel, eight long: index 0 pairs 500 coins
		// with pack_coins_1 and pack_price_1.
		n.coins_count = new[] { 500, 1200, 2500, 5500, 12000, 25000, 60000, 150000 };
		n.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99", "$29.99", "$59.99", "$99.99" };
		// The pack texts are made at the root, not under nec, so hiding the panel leaves them
		// shown.
		n.pack_coins_text_fields = Enumerable.Range(1, 8).Select(i => text("pack_coins_" + i)).ToArray();
		n.pack_price_text_fields = Enumerable.Range(1, 8).Select(i => text("pack_price_" + i)).ToArray();
		n.total_coins_text = text("nec_total_coins");
		fill(n);
		return nec;
	}

	static GameObject store_panel(GameObject nec)
	{
		var panel = obj("store_panel", null, false);
		var s = panel.AddComponent<store_selection>();
		s.nec_panel = nec;
		s.store_item = many("store_item", 3, false, panel);
		s.store_item_button = many("store_item_button", 3, false, panel);
		s.store_item_specs = many("store_item_specs", 3, false, panel);
		// The array and the three named fields hold the same three objects, in the order medic,
		// air strike, rocket.
		s.store_buy_buttons = new[] { "btnBuyMedic", "btnBuyAirStrike", "btnBuyRocket" }.Select(n => obj(n, null, false, panel)).ToArray();
		s.btnBuyMedic = s.store_buy_buttons[0];
		s.btnBuyAirStrike = s.store_buy_buttons[1];
		s.btnBuyRocket = s.store_buy_buttons[2];
		// Medic tiers are one for 100 or five for 400 and rocket tiers one for 150 or five for
		// 600; the single jets tier leaves number_of_items at 0.
		s.tempMedic = new[] { new purchase_meta { number_of_items = 1, price = 100 }, new purchase_meta { number_of_items = 5, price = 400 } };
		s.tempRocket = new[] { new purchase_meta { number_of_items = 1, price = 150 }, new purchase_meta { number_of_items = 5, price = 600 } };
		s.tempJets = new[] { new purchase_meta { price = 500 } };
		// Each label sits under the hidden panel, so show_values reads its saved count in OnEnable
		// only when the panel is shown, and again on each later showing.
		foreach (var key in new[] { "air_strike_count", "medic_pack_count", "total_coins" })
		{
			var label = obj(key + "_label", null, true, panel);
			label.AddComponent<Text>();
			label.AddComponent<show_values>().key = key;
		}
		fill(s);
		return panel;
	}

	static void main_menu()
	{
		common(null);
		var canvas = obj("Canvas");
		var menu = canvas.AddComponent<main_menu_1>();
		var main_panel = obj("main_menu_panel", null, false);
		obj("bubbleparticle");
		obj("videoSkipBtn");
		obj("close_btn");
		// The splash starts hidden with its Animator disabled, and splash_clip fades it only after
		// something enables that Animator.
		var splash = with_image(obj("Splash_Screen", null, false));
		splash.AddComponent<Animator>().enabled = false;
		splash.AddComponent<splash_clip>();
		menu.Splash_Screen = splash;
		menu.Hero_Images = sprites("hero", 4);
		menu.FighterImages = many("fighter_image", 3);
		menu.banner_go = Host.find("banner");
		menu.coins_text = text("coins_text");
		menu.main_menu_panel = main_panel;

		var env = obj("weapon_env", "Weapon");
		env.AddComponent<Weapon_Selection_Env>().weapons = many("weapon_model", 5, false, env);

		var settings = mute_buttons("setting_menu_panel");
		foreach (var kind in new[] { "music", "sound" })
		{
			var slider = obj(kind + "_slider", null, true, settings);
			var s = slider.AddComponent<Slider>();
			// Each slider gets the value script of its kind, pointed at its own Slider; the fill
			// bars beside them start half full.
			if (kind == "music") slider.AddComponent<music_senstivity_value>().sen_slider = s;
			else slider.AddComponent<sound_senstivity_value>().sen_slider = s;
			var bar = with_image(obj(kind + "_fill", null, true, settings));
			bar.GetComponent<Image>().fillAmount = 0.5f;
		}
		menu.setting_menu_panel = settings;

		var weapons = obj("Weapon_Selection", null, false);
		var w = weapons.AddComponent<New_Weapon_Selection>();
		w.Weapons = many("weapon_preview", 5, false, weapons);
		w.guns = many("gun", 5, false, weapons);
		w.not_enough_coinobj = obj("not_enough_coins", null, false);
		w.main_menu_panel = main_panel;
		w.unlock_All_Btn = obj("unlock_All_Btn", null, true, weapons);
		w.unlock_All_Btn_Special_Offer = obj("unlock_All_Btn_Special_Offer", null, true, weapons);
		// Index 0 is unused: the loop makes root texts price_1 to price_4 that read 0, 100, 250
		// and 500.
		int[] prices = { 0, 0, 100, 250, 500 };
		for (int i = 1; i <= 4; i++) text("price_" + i, prices[i].ToString());
		fill(w);
		menu.Character_Selection = weapons;
		menu.Weapon_Selection = weapons;

		// The nec panel comes first because the store panel takes it, and both precede fill(menu),
		// so fill keeps them.
		menu.nec_panel = nec_panel(canvas, weapons, settings);
		menu.store_panel = store_panel(menu.nec_panel);
		fill(menu);

		var header = obj("header");
		var h = header.AddComponent<header_panel>();
		// The header reuses the menu's settings, main panel and selection objects; fill then
		// reuses any same-named objects the menu's fill already made.
		h.setting_menu_panel = settings;
		h.main_menu_panel = main_panel;
		h.Character_Selection = weapons;
		fill(h);
	}

	static void gameplay()
	{
		common("ingamemusic");
		var sfx = obj("interactive_sound", "interactive_sound");
		sfx.AddComponent<AudioSource>();
		fill(sfx.AddComponent<sound_manager>());
		obj("Main Camera", "MainCamera", true, null, 0, 2, -3).AddComponent<Camera>();

		var gui_obj = obj("Ingamegui", "Ingamegui");
		var gui = gui_obj.AddComponent<IngameGui>();
		// GameManager and store share the Ingamegui object with IngameGui, so a lookup by that tag
		// reaches all three.
		gui_obj.AddComponent<GameManager>();
		gui_obj.AddComponent<store>();
		// These are made shown before fill(gui), so any field of the same name gets these shown
		// objects rather than new hidden ones.
		foreach (var shown in new[] { "ingame_panel", "joyPad", "handle", "controls", "AudioVoiceOvers" }) obj(shown);
		mute_buttons("pause_panel");
		with_image(obj("touch_joystick"));
		with_image(obj("handle_of_joystick"));
		gui.btns = new[] { obj("pause_btn"), obj("help_btn") };
		gui.Hero_Images = sprites("hero", 4);
		gui.Boss_Images = sprites("boss", 5);
		var coins = obj("coinsJ");
		coins.AddComponent<Animator>().enabled = false;
		gui.coinsJ = coins;
		// The gameplay nec panel gets hidden settings and character panels of its own, and the
		// Ingamegui object as its canvas.
		var dummy_settings = obj("settings_panel", null, false);
		gui.Nec_Panel = nec_panel(gui_obj, obj("character_selection_panel", null, false), dummy_settings);
		gui.store_panel = store_panel(gui.Nec_Panel);
		fill(gui);

		// Prefabs stay out of the scene: they are never found by name or tag and never updated,
		// only copied by Instantiate.
		var grenade = Host.prefab("grenade");
		grenade.AddComponent<Grenade>().explosionEffect = Host.prefab("explosion");
		var items = obj("store_item_controller", "store_item_controller");
		var store_items = items.AddComponent<store_item_controller>();
		store_items.gernade = grenade;
		obj("time_controller", "Time_Controller").AddComponent<time_controller>();

		player();
		enemies();
		obj("host_clips").AddComponent<trigger_contacts>();
	}

	static void player()
	{
		var p = obj("Player", "Player");
		p.AddComponent<Rigidbody>();
		p.AddComponent<Collider>();
		p.AddComponent<PlayerCombat>().trail = obj("sword_trail", null, true, p);
		p.AddComponent<PlayerMovement>();
		p.AddComponent<Player_TopDownMode>().backCollider = obj("backCollider", null, true, p);
		var equip = p.AddComponent<weapon_equip>();
		equip.Carried_Weapon = many("carried_weapon", 5, false, p);
		equip.weapons_obj = many("hand_weapon", 5, false, p);
		p.AddComponent<MouseLook>();
		obj("player_model", "PlayerAnimator", true, p).AddComponent<Animator>();
		obj("player_bullet_point", "PlayerBulletPoint", true, p, 0, 1.5f, 0);
		obj("side_collider_left", "sideCollider", true, null, 0, 0, -3);
		obj("side_collider_right", "sideCollider", true, null, 0, 0, 3);

		var runs = obj("run_positions", "PlayerRunPosition");
		var nexts = obj("next_positions", "PlayerNextPosition");
		var paths = obj("run_paths", "PlayerRunPath");
		// Run positions sit at x 4 and 16 and next positions at x 10 and 24; each run path shares
		// the x of the next position with the same index, so run_path_0 is at (10, 0, 0).
		float[] run_x = { 4, 16 }, next_x = { 10, 24 };
		for (int i = 0; i < 2; i++)
		{
			obj("run_position_" + i, null, true, runs, run_x[i], 0, 0);
			obj("next_position_" + i, null, true, nexts, next_x[i], 0, 0);
			obj("run_path_" + i, null, true, paths, next_x[i], 0, 0);
		}
		obj("path_follower", "PathFollower").AddComponent<path_follower_clip>().paths = paths;
	}

	static GameObject model(GameObject parent, string name)
	{
		var m = obj(name, null, true, parent);
		m.AddComponent<Animator>();
		return m;
	}

	static void enemies()
	{
		var bullet = Host.prefab("enemy_bullet");
		bullet.AddComponent<enemy_bullet_mover>();
		bullet.AddComponent<Collider>();
		var blood = Host.prefab("blood");
		var explosion = Host.prefab("air_strike_explosion");

		for (int n = 0; n < 2; n++)
		{
			var gunman = obj("gunman_" + n, "Enemy", true, null, 30 + 10 * n, 0, 0);
			var ai = gunman.AddComponent<Enemy_Gun_AI>();
			ai.Enemy_Animator = model(gunman, "gunman_model_" + n);
			ai.bulletPrefab = bullet;
			ai.bulltPoint = obj("gunman_bullet_point_" + n, null, true, gunman, 0, 1.5f, 0);
			gunman.AddComponent<EnemyAI>();
			var points = obj("gunman_points_" + n);
			float[] xs = { 30, 32, 32, 30, 25 };
			// Each gunman has five points at x 30, 32, 32, 30 and 25, plus 10 for each gunman,
			// with the third and fourth at z 4, so gunman_1's third point is (42, 0, 4).
			var spots = xs.Select((x, i) => obj("gunman_" + n + "_point_" + i, null, true, points, x + 10 * n, 0, i == 2 || i == 3 ? 4 : 0).transform).ToArray();
			// Called while the scene is still building, so it runs before the gunman's Awake or
			// Start.
			ai.Shootin_AI(spots);
		}

		var wand = obj("dest_wand", "dest_wand");
		// One route of three points at (0, 0, 15), (5, 0, 15) and (5, 0, 20), stored at index 0,
		// the spawn id the wanderer gets below.
		var route = new class_of_trans { trasn = new[] { obj("wander_point_0", null, true, wand, 0, 0, 15), obj("wander_point_1", null, true, wand, 5, 0, 15), obj("wander_point_2", null, true, wand, 5, 0, 20) }.Select(g => g.transform).ToArray() };
		wand.AddComponent<array_class_of_trans>().class_of_trans_array = new[] { route };
		obj("cover_0", null, true, null, 2, 0, 12);
		obj("cover_1", null, true, null, -2, 0, 12);

		var wanderer = obj("wanderer", null, true, null, 0, 0, 16);
		var wanderer_model = model(wanderer, "wanderer_model").GetComponent<Animator>();
		var move = wanderer.AddComponent<enemy_movement2>();
		move.anim_controller = wanderer_model;
		move.my_spawn_id(0);
		var attack = wanderer.AddComponent<enemy_attacking_1>();
		// The attack script is disabled from the start, so it still gets Awake but no OnEnable or
		// Start until it is enabled.
		attack.enabled = false;
		attack.anim_controller = wanderer_model;
		attack.bullet_prefab = bullet;
		attack.bullet_fire_pos = obj("wanderer_fire_pos", null, true, wanderer, 0, 1.5f, 0).transform;
		attack.muzzle = obj("wanderer_muzzle", null, false, wanderer).transform;
		var damage = wanderer.AddComponent<enemy_damage>();
		damage.blood_prefab = blood;
		damage.explosion_prefeb = explosion;
		damage.barrel_explosion = explosion;
		damage.health_dis_contrl = health_bar(wanderer);
		wanderer.AddComponent<NavMeshAgent>();

		// The drop point is at (8, 0, 12), and the active soldier, its child with no offset,
		// stands on the same spot.
		var drop = obj("drop_point", null, true, null, 8, 0, 12);
		var active = obj("active_soldier", null, true, drop);
		var sol = active.AddComponent<enemy_attacking_active_sol>();
		sol.anim_controller = model(active, "active_soldier_model").GetComponent<Animator>();
		sol.bullet_prefab = bullet;
		sol.bullet_fire_pos = obj("active_soldier_fire_pos", null, true, active, 0, 1.5f, 0).transform;

		foreach (var name in new[] { "soldier", "paratrooper" })
		{
			var s = obj(name, null, true, null, name == "soldier" ? -6 : 6, 0, 25);
			var body = s.AddComponent<Rigidbody>();
			var c = s.AddComponent<enemy_controller>();
			c.anim = s.AddComponent<Animation>();
			c.animations = new[] { "idle", "walk", "run", "aim", "die", "shoot", "explode_die", "start" };
			c.blood_prefab = blood;
			c.blood_ins_pos = obj(name + "_blood_pos", null, true, s).transform;
			c.air_strike_explosion = explosion;
			c.health_dis_contrl = health_bar(s);
			// Only the paratrooper gets a parachute child and a Rigidbody with gravity off and
			// kinematic on.
			if (name == "paratrooper")
			{
				c.is_paratrooper = true;
				c.parachute_obj = obj("parachute", null, true, s);
				body.useGravity = false;
				body.isKinematic = true;
			}
		}

		var effect = obj("effect");
		// The fade image starts hidden; curve_fadeout_image fades it out each time it is shown and
		// then hides it again.
		var fade = with_image(obj("fade", null, false));
		fade.AddComponent<curve_fadeout_image>();
		effect.AddComponent<enemy_effect_controller>().fade_in_object = fade;
	}

	static GameObject health_bar(GameObject owner)
	{
		// Each bar is a shown child named after its owner, such as wanderer_health, and it starts
		// full, since an Image's fill begins at 1.
		var bar = with_image(obj(owner.name + "_health", null, true, owner));
		bar.AddComponent<health_display>();
		return bar;
	}
}

// Host-side stand-in for the splash's fade clip: once its Animator is enabled, the Image fades out in 1 s.
public class splash_clip : MonoBehaviour
{
	void Update()
	{
		// Alpha drops by deltaTime each frame, so it goes from 1 to 0 in about 1 s at timeScale 1
		// and 2 s at 0.5; the colour is set back to white each frame, and the object is never
		// hidden.
		if (!GetComponent<Animator>().enabled) return;
		var image = GetComponent<Image>();
		image.color = new Color(1, 1, 1, Mathf.Clamp(image.color.a - Time.deltaTime, 0, 1));
	}
}

// Host-side stand-in for the path animation: the follower runs from the player along whichever run path is shown.
public class path_follower_clip : MonoBehaviour
{
	public GameObject paths;
	Transform running;

	void Update()
	{
		Transform path = paths.transform.Cast<Transform>().FirstOrDefault(p => p.gameObject.activeSelf);
		// Whenever a different path is shown, the follower first jumps to the player.
		if (path != running && path != null) transform.position = GameObject.FindGameObjectWithTag("Player").transform.position;
		running = path;
		// The follower moves 4 units per scaled second: from a player at the origin, run_path_0 at
		// (10, 0, 0) is reached in 2.5 s, which is 150 frames.
		if (path != null) transform.position = Vector3.MoveTowards(transform.position, path.position, 4f * Time.deltaTime);
	}
}

// Host-side stand-in for trigger contacts: an enemy bullet inside the Player's capsule (radius 0.5,
// height 2) gets OnTriggerEnter.
public class trigger_contacts : MonoBehaviour
{
	void Update()
	{
		var player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) return;
		foreach (enemy_bullet_mover b in FindObjectsOfType(typeof(enemy_bullet_mover)))
		{
			Vector3 d = b.transform.position - player.transform.position;
			// The bullet counts if it is within 0.5 across and between the player's feet and 2
			// above them, so (0.3, 1.5, 0) counts and (0.6, 1.5, 0) does not; a bullet still
			// inside on the next frame gets the message again.
			if (new Vector3(d.x, 0, d.z).magnitude <= 0.5f && d.y >= 0 && d.y <= 2f)
				b.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		}
	}
}
