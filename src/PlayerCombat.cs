/*
 * Keeps the player's health and clip, sends HUD work to the IngameGui on the live object tagged
 * Ingamegui, looked up again on each call, and sends weapon work to weapon_equip. At zero health
 * it asks the HUD once for a paid life, until restore_health resets it.
 */
using UnityEngine;

/// <summary>
/// The player's health, clip and weapon, and the HUD calls that go with them.
/// </summary>
public class PlayerCombat : MonoBehaviour {

	public static bool can_Shoot;
	public float health = 100f;
	public int clip_size = 30;
	public GameObject trail;
	int bullets;
	bool asked_for_life;

	IngameGui gui() {
		return GameObject.FindGameObjectWithTag ("Ingamegui").GetComponent<IngameGui> ();
	}

	public void Enemy_BulletHit(float damage) {
		health -= damage;
		// For example, a hit of 120 at full health sets health to 0 and asks once; later hits go
		// below 0 without asking.
		if (health <= 0 && !asked_for_life) {
			health = 0;
			asked_for_life = true;
			gui ().get_Paid_Life ();
		}
	}

	public void restore_health() {
		health = 100f;
		asked_for_life = false;
	}

	public void Give_Paid_Life() {
		restore_health ();
	}

	public void Show_Level_Fail_Panel() {
		gui ().game_ended (false);
	}

	public void start_reload() {
		bullets = clip_size;
		gui ().display_bullets (bullets);
	}

	public void Hide_Joy_pad() {
		gui ().hide_joystick ();
	}

	public void Show_Back_GUI() {
		gui ().setActiveIngamePanel ();
		gui ().show_joystick ();
	}

	public void ChangePlayerState() {
		can_Shoot = true;
	}

	public void Set_Trail_off() {
		trail.SetActive (false);
	}

	public void Draw_Sword() {
		GetComponent<weapon_equip> ().Show_The_Weapon ();
	}

	public void hide_gun() {
		GetComponent<weapon_equip> ().Hide_Weapon ();
	}
}
