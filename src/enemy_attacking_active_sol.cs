/*
 * Runs the same walk-then-shoot loop as enemy_attacking_1, but fires one bullet each time the
 * animator enters the shooting state. next_pos_is starts the run, and Update ends it within 0.2
 * units and calls start_attack. check_end_state then cycles through shooting, crouch and a new
 * attack, or resumes the run after a hit.
 */
using UnityEngine;

public class enemy_attacking_active_sol : MonoBehaviour {

	public float speed = 5f;
	public Animator anim_controller;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;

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

	Transform player_transform;

	public int my_spawn_id_is = -1;

	bool golden_bullet_start = false;

	int max_shooting_allowed = 5;

	public void start_action() {
	}

	private void Awake () {
	}

	// Use this for initialization
	void Start () {
		request_for_next_attacking_pos ();
		player_transform = GameObject.FindGameObjectWithTag ("Player").transform;
		cam_transform = Camera.main.transform;
	}

	// Update is called once per frame
	void Update () {
		if (golden_bullet_start) {
			golden_bullet_start = false;
			start_movement ();
		}

		if (is_running) {
			float step =  speed * Time.deltaTime; // calculate distance to move
			transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);
			transform.LookAt (target_transform);

			counter++;
			// Every fifth frame the remaining distance is checked; at 0.2 units or less the run
			// ends and the attack begins.
			if (counter >= 5) {
				counter = 0;
				float distance_is = Vector3.Distance (transform.position, target_transform.position);
				if (distance_is <= 0.2f) {
					is_running = false;
					start_attack ();
				}
			}
		}

		if (waiting_end_state) {
			if (wait_for_anim_start) {
				if (anim_controller.GetCurrentAnimatorStateInfo (0).IsName (current_state_name)) {
					// Cleared on the first matching frame, so the block below runs once per entry.
					// Later frames fall through to check_end_state, which waits for the state to
					// end.
					wait_for_anim_start = false;
					// Only the shooting state fires; reaching crouch_state or hit_state merely
					// ends the wait.
					if (anim_controller.GetCurrentAnimatorStateInfo (0).IsName (states [0])) {
						transform.LookAt (player_transform.position);
						enemy_bullet_mover mover_is = Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity).GetComponent<enemy_bullet_mover> ();

						// Aim near the camera, at the same depth: integer x offset from -2 to 1
						// and float y offset from -1.5 to 0.5.
						mover_is.target = new Vector3 (cam_transform.position.x + Random.Range (-2, 2),
							cam_transform.position.y + Random.Range (-1.5f, 0.5f),
							cam_transform.position.z);

						if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
							GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_fire_sound");
						}

						bullet_count++;

						// Every fifth bullet aims at the player's current position instead of the
						// spread.
						if (bullet_count % 5 == 0) {
							mover_is.target = player_transform.position;
						}
					}
				}
			} else {
				check_end_state ();
			}
		}
	}

	public void start_attack() {
		is_running = false;
		// The integer range excludes 15, so the maximum is 5 to 14.
		max_shooting_allowed = Random.Range (5, 15);
		anim_controller.SetBool("hide",true);
		anim_controller.SetBool ("attack", true);
		anim_controller.SetBool ("shoot", true);
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states [0];
		transform.LookAt (player_transform.position);
	}

	public void check_end_state() {
		if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name)) {
			waiting_end_state = false;
			if (current_state_name == states [0]) {
				shoot_counter++;

				// shoot_counter counts exits from the shooting state. Repeating while it stays <=
				// max gives max + 1 shots before crouch (6 for a max of 5), and the counter then
				// resets to 0 for the next volley.
				if (shoot_counter <= max_shooting_allowed) {
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [0];
				} else {
					shoot_counter = 0;
					anim_controller.SetBool ("shoot", false);
					anim_controller.SetBool ("attack", false);
					waiting_end_state = true;
					wait_for_anim_start = true;
					current_state_name = states [1];
				}
			} else if (current_state_name == states [1]) {
				start_attack ();
			} else if (current_state_name == states [2]){
				// Ending a hit taken mid-run resumes movement toward the unchanged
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

    private void OnEnable() {
		// Detaches from any parent on every enable, so the enemy moves in world space regardless
		// of what spawned it.
		transform.parent = null;
	}

	public void request_for_next_attacking_pos() {
	}

	public void next_pos_is(Transform target_transform_is, int next_pos_number) {
		target_transform = target_transform_is;
		move_to_next_pos ();
	}

	public void play_hit_2() {
		// A hit while running pauses the run until hit_state finishes; a hit while standing only
		// pulses being_hit for 0.2 seconds.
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
	/// Returns the first clip whose name matches, or null with a logged error. A null animator
	/// returns null without logging.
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
}
