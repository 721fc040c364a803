/*
 * Tracks health for an Animator-driven enemy and forwards hits and death to enemy_movement2 and
 * enemy_attacking_1 when they are active. damage_is is the single entry point, and the die_with_
 * methods pass 1000 through it. A fatal hit runs died_actions, which releases positions, retags,
 * sets the dead parameter, disables both scripts and destroys the object after 5 seconds.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_damage : MonoBehaviour {

	int health_value = 100;

	bool state_is = false;

	[HideInInspector]
	public bool is_dead;

	NavMeshAgent navmesh;

	int spwn_id_is;

	[HideInInspector]
	public int[] parts;

	public GameObject blood_prefab;
	[HideInInspector]
	public int text_no;

	public float ragdoll_force_value = 20f;

	public GameObject explosion_prefeb;

	public GameObject health_dis_contrl;

	public GameObject barrel_explosion;
	public GameObject smoke_explosion;

	public Animator animator;

	[HideInInspector]
	public Ray ray;

	// Use this for initialization
	void Start () {
		// Replaces any Animator assigned in the inspector with the first one found on this object
		// or its children.
		animator = GetComponentInChildren<Animator> ();
		navmesh = GetComponent<NavMeshAgent> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void damage_is(float damage_done) {

		if (!is_dead) {
			health_value -= (int)damage_done;

			Instantiate (blood_prefab, transform.position, Quaternion.identity);

            health_dis_contrl.SendMessage("change_health", health_value);

			if (health_value <= 0) {
				is_dead = true;
				died_actions ();
			} else {
                if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled){
                    GetComponent<enemy_movement2>().hit_play_2();
                }

                if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
                    GetComponent<enemy_attacking_1>().play_hit_2();
                }
            }
		}
	}

	public void died_actions() {
		// release_position is called before the scripts are disabled below, because disabled
		// scripts fail the isActiveAndEnabled check and would be skipped.
		if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2>().release_position();
		}

		if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_1>().release_position();
		}

		// Retagged, so lookups by its previous tag no longer find this body.
		gameObject.tag = "dead_soldier";

		animator.SetBool ("dead", true);

		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
			GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_you_spotted");
		}

		if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2>().enabled = false;
		}

		if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_1>().enabled = false;
		}

		destroy_me ();
	}


	public void destroy_me() {
		Destroy (gameObject, 5f);
	}


	public void die_with_barrel_explosion() {
		// After death damage_is does nothing, but the barrel explosion is still spawned on every
		// call.
		damage_is (1000f);
		Instantiate (barrel_explosion, transform.position, Quaternion.identity);
	}

	public void die_with_building() {
		damage_is (1000f);
	}

	public void die_with_air_strike() {
		damage_is (1000f);
		Instantiate (explosion_prefeb, transform.position, Quaternion.identity);
	}

	public void start_shooting() {
	}

	public void my_spawn_id() {
	}

	public void golden_shot_stop_navmesh_agent() {
		// Stops whichever of the two scripts is active; enemy_attacking_1.stop_movement only
		// clears its running flag.
		if (GetComponent<enemy_movement2>() != null && GetComponent<enemy_movement2>().isActiveAndEnabled) {
			GetComponent<enemy_movement2>().stop_movement();
		}

		if (GetComponent<enemy_attacking_1>() != null && GetComponent<enemy_attacking_1>().isActiveAndEnabled) {
			GetComponent<enemy_attacking_1>().stop_movement();
		}
	}

}
