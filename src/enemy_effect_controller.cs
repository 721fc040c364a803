using UnityEngine;
using System.Collections;

/*
 * This script controls how the Enemy target wave effect starts
 * It works by enabling the UI panel
 */
public class enemy_effect_controller : MonoBehaviour {

	// This is where we will drag our fade-in effect object
	public GameObject fade_in_object;

	private GameObject player_obj;
	private MouseLook touch_script;
	private curve_fadeout_image fade_inout_script;

	private Animation enemy_anim;

	// Use this for initialization
	void Start () {
		// Needs an object tagged "Player" that carries a MouseLook component.
		player_obj = GameObject.FindGameObjectWithTag ("Player");
		touch_script = player_obj.GetComponent<MouseLook> ();

		fade_inout_script = fade_in_object.GetComponent<curve_fadeout_image> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each call starts another coroutine, so calling it twice sends the attack and hide_gun
	/// messages twice.
	/// </summary>
	public void start_the_effect(Animation anim_received) {
		this.enemy_anim = anim_received;

		// start the effect as we find the incoming enemy
		fade_in_object.SetActive (true);

		// make player react to the bad guy in the room
		player_obj.transform.LookAt (enemy_anim.transform.position);

		// disable player's ability to shoot or move
		touch_script.enabled = false;

		// slow down the time so we dramatize our encounter with the bad guy
		Time.timeScale = 0.2f;

		StartCoroutine (Wait_for_effect_disable ());
	}

	private IEnumerator Wait_for_effect_disable () {
		// Polls each frame until incrementStep reaches 1; Time.timeScale does not pause
		// coroutines, so it keeps polling while time runs slowly. If incrementStep never reaches
		// 1, the attack and hide_gun messages are never sent.
		while (fade_inout_script.incrementStep < 1f)
			yield return null;

		// this will send kill signal to the target enemy
		enemy_anim.transform.root.gameObject.SendMessage ("start_shooting");

		// disable player's gun while he's doing his turnaround
		player_obj.SendMessage ("hide_gun");
	}
}
