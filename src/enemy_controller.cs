/*
 * Holds health and death for a soldier animated through the legacy Animation component, whose
 * animations array is indexed by number: 7 at start, 5 when shooting, 4 for most deaths and 6 for
 * an explosion death. Each damage method subtracts health, reports the new value with
 * change_health, spawns blood and marks the soldier dead at zero or below. After that, all damage
 * is ignored. Paratroopers start 50 units up and switch to physics once dead.
 */
using UnityEngine;
using System.Collections;

public class enemy_controller : MonoBehaviour {

	[HideInInspector]
	public int my_pos_id = -1;

	public string[] animations;
	public Animation anim;

	GameObject player;
	Vector3 player_pos;
	public Transform cam_transform;

	UnityEngine.AI.NavMeshAgent agent;
	bool is_running;
	string current_animation;
	bool is_dead;

	int health_value = 100;

	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;

	public GameObject blood_prefab;
	public Transform blood_ins_pos;

	Vector3 target_point;
	int counter = 0;

	bool is_soldier_dead { get { return is_dead; } }

	int bullet_count;

	public GameObject air_strike_explosion;

	public GameObject arrow_ptr;

	public GameObject health_dis_contrl;

	[Header("For Paratrooper Only")]
	[Header("*************")]
	public bool is_paratrooper;
	public GameObject parachute_obj;

	Rigidbody gameobject_rigid;

	// Use this for initialization
	void Awake () {
		if (is_paratrooper) {
			// The landing point is taken 0.3 below the placed position before the body is lifted
			// 50 units, so Start must not clear target_point for paratroopers.
			target_point = new Vector3 (transform.position.x, transform.position.y - 0.3f, transform.position.z);

			transform.position = new Vector3 (transform.position.x, transform.position.y + 50f, transform.position.z);
		}
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		player_pos = player.transform.position;
		cam_transform = Camera.main.transform;
		is_running = true;
		if (!is_paratrooper) {
			target_point = Vector3.zero;
		}

		anim.CrossFade (animations [7], 0.01f);
		current_animation = animations [7];
		// Random yaw from 0 to 359 degrees, since the integer range excludes 360.
		transform.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);

        gameobject_rigid = GetComponent<Rigidbody>();
    }

    private void Update() {

		// Runs every frame after death but changes things only once: the parachute is hidden while
		// active, and gravity is switched on while off.
		if (is_paratrooper && is_dead) {
			if (parachute_obj != null && parachute_obj.activeSelf) {
				parachute_obj.SetActive (false);
			}

			if (!gameobject_rigid.useGravity) {
				gameobject_rigid.isKinematic = false;
				gameobject_rigid.useGravity = true;
			}
		}
	}

	IEnumerator start_shooting_paraTrooper() {
		yield return new WaitForSeconds (0.5f);
		is_running = false;
		current_animation = animations [5];
	}

	public void start_shooting() {
		if (is_paratrooper) {
			return;
		}
		is_running = false;
		anim.CrossFade (animations [5], 0.01f);
		current_animation = animations [5];
	}

	public void damage() {
		if (!is_soldier_dead) {
			// 200 exceeds the starting 100, so one call kills, and the reported health goes
			// negative, here -100.
			health_value -= 200;
			print ("damage is called " + health_value);

			health_dis_contrl.SendMessage ("change_health", health_value);

			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

			if (health_value <= 0) {
				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];
			}
		}
	}

	public void damage_is(float damage_done) {
		if (!is_soldier_dead) {
			// The cast truncates toward zero, so 12.9 damage removes 12.
			health_value -= (int)damage_done;

			health_dis_contrl.SendMessage ("change_health", health_value);

			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

			if (health_value <= 0) {
				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];
			}
		}
	}


	public void explode(Vector3 point) {
		if (!is_soldier_dead) {
			float distance = Vector3.Distance (transform.position, point);

			// Applies only within 15 units of the blast. The body becomes physical even when the
			// hit is not fatal.
			if (distance <= 15f) {
				GetComponent<Rigidbody> ().isKinematic = false;
				GetComponent<Rigidbody> ().useGravity = true;
				health_value -= 100;

				health_dis_contrl.SendMessage ("change_health", health_value);

				Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

				if (health_value <= 0) {
					is_dead = true;
					anim[animations[6]].speed = 0.8f;
					anim.CrossFade (animations [6], 0.01f);
					current_animation = animations [6];
				}
			}
		}
	}

	public void die_with_air_strike() {
		if (!is_soldier_dead) {
			// 1000 kills from any health up to 1000.
			health_value -= 1000;

			health_dis_contrl.SendMessage ("change_health", health_value);

			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

			if (health_value <= 0) {
				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];
				if (air_strike_explosion != null) {
					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);
				}
			}
		}
	}

	public void my_spawn_id(int id) {
		my_pos_id = id;
	}
}
