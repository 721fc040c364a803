/*
 * Drives an enemy that runs to an assigned point and then loops between shooting and crouching
 * through Animator parameters. next_pos_is sets the destination, and Update moves toward it.
 * Within 0.2 units, start_attack sets the attack parameters and the animator state to wait for.
 * Update fires while that state plays, and check_end_state picks what follows: more shooting, then
 * crouch, then a new start_attack. play_hit_2 can interrupt the run with a hit state, after which
 * running resumes.
 */
using System.Collections;
using UnityEngine;

public class enemy_attacking_1 : MonoBehaviour {

	public float speed = 5f;
	public Animator anim_controller;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	public Transform muzzle;

	Transform cam_transform;
	int bullet_count;

	Transform target_transform;
	int mover_pos_number = -1;
	bool waiting_end_state;
	bool wait_for_anim_start;
	string[] states = new string[] { "shooting_state", "crouch_state", "hit_state" };
	string current_state_name = string.Empty;

	int counter = 0;
	bool is_running = false;

	int shoot_counter = 0;

	int temp_int;

	Transform player_transform;

	int my_spawn_id_is = -1;

	bool golden_bullet_start = false;

	/// <summary>
	/// Redrawn in start_attack. It bounds the frame count per shooting state, the random aim spread
	/// around the camera and the number of shooting cycles per volley.
	/// </summary>
	int max_shooting_allowed = 5;

	bool pos_bool = true;

	private void Awake () {

	}

	// Use this for initialization
	void Start () {
		request_for_next_attacking_pos ();
		player_transform = GameObject.FindGameObjectWithTag ("Player").transform;
		cam_transform = Camera.main.transform;
	}

	Vector3 temp_pos;

	int pos_int_count;
	int shooting_frames;

	bool wait;

	// Update is called once per frame
	void Update () {
		if (golden_bullet_start) {
			golden_bullet_start = false;
			start_movement();
		}

		if (is_running) {
			float step = speed * Time.deltaTime; // calculate distance to move
			transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);
			transform.LookAt(target_transform);

			counter++;
			// Distance is checked only every fifth frame, so the enemy can wait up to four frames
			// at the point before attacking. MoveTowards never overshoots, so it stays there
			// meanwhile.
			if (counter >= 5) {
				counter = 0;
				float distance_is = Vector3.Distance(transform.position, target_transform.position);
				if (distance_is <= 0.2f) {
					is_running = false;
					start_attack();
				}
			}
		}

		if (waiting_end_state) {
			if (wait_for_anim_start) {
				if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)) {
					// shooting_frames counts the frames spent in the shooting state. With max 5 it
					// climbs 0 to 6, and on the next frame it resets and hands over to
					// check_end_state.
					if (shooting_frames <= max_shooting_allowed) {
						shooting_frames++;
					} else {
						// Integer Random.Range excludes its upper bound, so with a maximum of 5
						// the x and y offsets run from -5 to 4.
						temp_pos = new Vector3(cam_transform.position.x + Random.Range(-max_shooting_allowed, max_shooting_allowed),
							cam_transform.position.y + Random.Range(-max_shooting_allowed, max_shooting_allowed), cam_transform.position.z);
						wait_for_anim_start = false;
						shooting_frames = 0;
					}

					// Nothing shown sets pos_bool back to true, so this seeds temp_pos only on the
					// first shooting frame; later aim points come from the reset branch above.
					if (pos_bool) {
						temp_pos = new Vector3(cam_transform.position.x + Random.Range(-max_shooting_allowed, max_shooting_allowed),
							cam_transform.position.y + Random.Range(-max_shooting_allowed, max_shooting_allowed), cam_transform.position.z);
						pos_bool = false;
					}

					if (wait) {
						wait = false;

						transform.LookAt(player_transform.position);

						anim_controller.speed = 0.7f;
						enemy_bullet_mover mover_is = Instantiate(bullet_prefab, bullet_fire_pos.position, Quaternion.identity).GetComponent<enemy_bullet_mover>();

						StartCoroutine(flash_the_muzzel());

						mover_is.target = new Vector3(cam_transform.position.x + Random.Range(-2, 2),
							cam_transform.position.y + Random.Range(-1.5f, 0.5f),
							cam_transform.position.z);

						mover_is.target = temp_pos;

						if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
							GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_fire_sound");
						}

						bullet_count++;

						// At bullet_count 5, 10, 15 and so on, the aim is replaced by the player's
						// current position.
						if (bullet_count % 5 == 0) {
							mover_is.target = player_transform.position;
						}
					}

					// true_bool runs about 5 ms later and re-arms wait only while the attack
					// parameter is true, so frames spent in crouch_state or hit_state fire
					// nothing.
					Invoke("true_bool", 0.005f);
				}
			} else {
				check_end_state();
			}
		}
	}

	void true_bool() {
		if (!anim_controller.GetBool ("attack")) {
			return;
		}
		wait = true;
	}

	IEnumerator flash_the_muzzel() {
		muzzle.gameObject.SetActive (true);
		// The muzzle stays visible until the coroutine resumes on a later frame, so for at least
		// one frame.
		yield return new WaitForSeconds (0.01f);
		muzzle.gameObject.SetActive (false);
	}

	public void start_attack() {
		is_running = false;
		// Integer range, so 5, 6 or 7.
		max_shooting_allowed = Random.Range(5,8);
		anim_controller.SetBool("hide",true);
		anim_controller.SetBool ("attack", true);
		anim_controller.SetBool ("shoot", true);
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states [0];
		transform.LookAt (player_transform.position);

		if (temp_int == 0) {
			temp_int = 1;
		} else if (temp_int == 1) {
			temp_int = 0;
		}
	}

	public void check_end_state() {
		// Acts only once the animator has left the awaited state. Shooting repeats while
		// shoot_counter <= max, so with a max of 5 the sixth exit switches to crouch.
		if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)) {
			waiting_end_state = false;
			if (current_state_name == states [0]) {
				shoot_counter++;

				if (shoot_counter <= max_shooting_allowed) {
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [0];
				} else {
					shoot_counter = 0;
					anim_controller.SetBool ("shoot", false);
                    wait = false;
					anim_controller.SetBool ("attack", false);
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [1];
				}
			} else if (current_state_name == states [1]) {
				// Leaving crouch starts a new volley with a freshly drawn maximum, so shooting and
				// crouching alternate until the component is disabled.
				start_attack ();
			} else if (current_state_name == states [2]){
				// The hit was taken mid-run, so ending it resumes movement toward the same
				// target_transform.
				is_running = true;
				anim_controller.SetBool ("being_hit", false);
			}
		}
	}

	public void move_to_next_pos() {
		is_running = true;
		anim_controller.SetBool ("running", true);
		anim_controller.SetFloat ("rand_running", 0f);
	}

	public void request_for_next_attacking_pos() {
	}

	public void next_pos_is(Transform target_transform_is, int next_pos_number) {
		target_transform = target_transform_is;
		move_to_next_pos ();
	}

	public void play_hit_2() {
		// While running, the run pauses until hit_state ends and check_end_state resumes it.
		// Otherwise being_hit is pulsed for 0.2 seconds and the attack loop is left alone.
		if (is_running) {
			is_running = false;
			anim_controller.SetBool ("being_hit", true);
			waiting_end_state = true;
			wait_for_anim_start = true;
			current_state_name = states [2];
		} else {
			anim_controller.SetBool ("being_hit", true);
			Invoke ("make_hit_false", 0.2f);
		}
	}

	public void make_hit_false() {
		anim_controller.SetBool ("being_hit", false);
	}

	/// <summary>
	/// Linear search that returns the first clip with a matching name. A null animator returns null
	/// silently, while a missing clip logs an error and returns null.
	/// </summary>
	internal static AnimationClip GetAnimationClipFromAnimatorByName(Animator animator, string name) {
		if (animator == null) {
			return null;
		}
		for (var i = 0; i < animator.runtimeAnimatorController.animationClips.Length; i++) {
			if (animator.runtimeAnimatorController.animationClips[i].name == name) {
				return animator.runtimeAnimatorController.animationClips[i];
			}
		}
		Debug.LogError("Animation clip: " + name + " not found");
		return null;
	}

	public void stop_movement() {
		is_running = false;
	}

	public void start_movement() {
	}

	public void release_position() {
	}

	public void my_spawn_id(int id) {
        my_spawn_id_is = id;
	}

    public void make_shoot_true() {
    }
}
