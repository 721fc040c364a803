/*
 * Makes an enemy wander around its own group of waypoints, idle at each one, react to hits and
 * then hand control to enemy_attacking_1. Waypoints come from the array_class_of_trans on the
 * dest_wand object, indexed by the id set through my_spawn_id. That id must be set before the
 * first request_for_next_pos call. waiting_end_state, wait_for_anim_start and current_state_name
 * track animation phases: Update waits for the Animator to enter the named state, then
 * check_end_state acts once it has left. A mover_speed below 0.11 marks the idle pose, since
 * play_idle_anim sets 0.1 and moving sets 0.2.
 */
using UnityEngine;

public class enemy_movement2 : MonoBehaviour
{
	public Animator anim_controller;
	private Transform target_transform;
	public float speed = 15.0f;
	private bool is_normal_moving;
	private int mover_pos_number = -1;
	private array_class_of_trans wandering_class_trans;
	private string[] states = new string[]
	{
		"idle_state",
		"hit_state",
		"first_reaction_state",
		"hit_state_2"
	};
	private string current_state_name = string.Empty;
	private bool waiting_end_state;
	private bool wait_for_anim_start;
	/// <summary>
	/// Current waypoint index. Starting at -1 makes the first request pick index 0.
	/// </summary>
	private int switcher = -1;
	private int my_spawn_id_is = -1;
	/// <summary>
	/// Guards the first reaction so it plays at most once per enemy.
	/// </summary>
	private bool is_chukanna;
	private bool is_hitted;
	private int counter;
	private bool golden_bullet_start;

	private void Awake()
	{
	}

	private void Start()
	{
		wandering_class_trans = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<array_class_of_trans>();
		// The random 0.01 to 0.3 second delay staggers the first move across enemies.
		Invoke("request_for_next_pos", Random.Range(0.01f, 0.3f));
	}

	private void Update()
	{
		// stop_movement sets this flag, so a stop lasts only until the next Update, which restarts
		// movement.
		if (golden_bullet_start)
		{
			golden_bullet_start = false;
			start_movement();
		}
		if (is_normal_moving)
		{
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target_transform.position, step);
			transform.LookAt(target_transform);
			counter++;
			// The arrival test runs every fifth frame, so the enemy can sit at the waypoint for up
			// to four extra frames before idling.
			if (counter >= 5)
			{
				counter = 0;
				float distance_is = Vector3.Distance(transform.position, target_transform.position);
				if (distance_is <= 0.2f)
				{
					is_normal_moving = false;
					play_idle_anim();
				}
			}
		}
		if (!waiting_end_state)
		{
			return;
		}
		// Waiting for layer 0 to report the expected state first prevents a transition that has
		// not started yet from being read as finished. After that, check_end_state waits for the
		// state to end.
		if (wait_for_anim_start)
		{
			if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
			{
				wait_for_anim_start = false;
			}
		}
		else
		{
			check_end_state();
		}
	}

	public void check_end_state()
	{
		if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
		{
			return;
		}
		waiting_end_state = false;
		// When idle ends, wandering resumes. When hit_state ends, the reaction starts if it has
		// not played yet; otherwise nothing follows. When the reaction or hit_state_2 ends, this
		// script is disabled and enemy_attacking_1, if present, takes over with the spawn id.
		if (current_state_name == states[0])
		{
			anim_controller.SetFloat("mover_speed", 0.2f);
			request_for_next_pos();
		}
		else if (current_state_name == states[1])
		{
			anim_controller.SetBool("being_hit", false);
			if (!is_chukanna)
			{
				is_chukanna = true;
				anim_controller.SetBool("being_react", true);
				// Random.Range with ints excludes 3, giving 0, 1 or 2, so reaction 1 is picked one
				// time in three.
				if (Random.Range(0, 3) == 1)
				{
					anim_controller.SetFloat("rand_reaction", 1f);
				}
				else
				{
					anim_controller.SetFloat("rand_reaction", 0f);
				}
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[2];
			}
		}
		else if (current_state_name == states[2])
		{
			anim_controller.SetBool("being_react", false);
			enabled = false;
			if (GetComponent<enemy_attacking_1>() != null)
			{
				GetComponent<enemy_attacking_1>().enabled = true;
				GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
			}
		}
		else if (current_state_name == states[3])
		{
			anim_controller.SetFloat("mover_speed", 0.2f);
			anim_controller.SetBool("being_hit", false);
			enabled = false;
			if (GetComponent<enemy_attacking_1>() != null)
			{
				GetComponent<enemy_attacking_1>().enabled = true;
				GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
			}
		}
	}

	public void play_idle_anim()
	{
		// The integer Range gives idle variant 0, 1 or 2. mover_speed 0.1 marks the idle pose that
		// hit_play_2 and start_action test for.
		anim_controller.SetFloat("rand_idle", Random.Range(0, 3));
		anim_controller.SetFloat("mover_speed", 0.1f);
		waiting_end_state = true;
		wait_for_anim_start = true;
		current_state_name = states[0];
	}

	public void move_to_next_pos()
	{
		anim_controller.SetFloat("mover_speed", 0.2f);
		is_normal_moving = true;
	}

	public void request_for_next_pos()
	{
		// With 3 waypoints, switcher goes from -1 to 0, then 1, then 2, then back to 0.
		int last_pos_number = wandering_class_trans.class_of_trans_array[my_spawn_id_is].trasn.Length;
		last_pos_number--;
		if (switcher == last_pos_number)
		{
			switcher = 0;
		}
		else
		{
			switcher++;
		}
		Transform next_transform = wandering_class_trans.class_of_trans_array[my_spawn_id_is].trasn[switcher];
		next_pos_is(next_transform, switcher);
	}

	public void next_pos_is(Transform target_transform_is, int next_pos_number)
	{
		target_transform = target_transform_is;
		anim_controller.SetFloat("mover_speed", 0.2f);
		is_normal_moving = true;
	}

	public void hit_play_2()
	{
		if (!is_hitted)
		{
			is_hitted = true;
		}
		// A hit while walking plays hit_state, which leads into the reaction. A hit while idle
		// plays hit_state_2 and then hands off. Otherwise, for example mid-reaction, only
		// is_hitted is set, which makes start_action ignore later calls.
		if (is_normal_moving)
		{
			is_normal_moving = false;
			anim_controller.SetBool("being_hit", true);
			waiting_end_state = true;
			wait_for_anim_start = true;
			current_state_name = states[1];
		}
		else if (anim_controller.GetFloat("mover_speed") < 0.11f)
		{
			anim_controller.SetBool("being_hit", true);
			waiting_end_state = true;
			wait_for_anim_start = true;
			current_state_name = states[3];
		}
	}

	public void start_action()
	{
		if (is_hitted)
		{
			return;
		}
		// While walking, start_action plays the one-time reaction. While idle, it hands off to
		// enemy_attacking_1 at once with running set.
		if (is_normal_moving)
		{
			is_normal_moving = false;
			if (!is_chukanna)
			{
				is_chukanna = true;
				anim_controller.SetBool("being_react", true);
				if (Random.Range(0, 3) == 1)
				{
					anim_controller.SetFloat("rand_reaction", 1f);
				}
				else
				{
					anim_controller.SetFloat("rand_reaction", 0f);
				}
				waiting_end_state = true;
				wait_for_anim_start = true;
				current_state_name = states[2];
			}
		}
		else if (anim_controller.GetFloat("mover_speed") < 0.11f)
		{
			anim_controller.SetFloat("mover_speed", 0.2f);
			anim_controller.SetBool("running", true);
			anim_controller.SetBool("being_hit", false);
			enabled = false;
			if (GetComponent<enemy_attacking_1>() != null)
			{
				GetComponent<enemy_attacking_1>().enabled = true;
				GetComponent<enemy_attacking_1>().my_spawn_id(my_spawn_id_is);
			}
		}
	}

	public void stop_movement()
	{
		is_normal_moving = false;
		golden_bullet_start = true;
	}

	public void start_movement()
	{
		is_normal_moving = true;
	}

	public void release_position()
	{
	}

	public void my_spawn_id(int id)
	{
		my_spawn_id_is = id;
	}
}
