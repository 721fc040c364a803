/*
 * Drives a gun-carrying enemy that patrols between assigned points and, when alerted, runs to the
 * final point and turns to fire at the player. Shootin_AI must be called with the point array
 * before the alarm branch in Update runs, because that branch indexes the array. When the player
 * comes within 10 units, Update sends Alert_All to every object tagged Enemy. Alert_All starts the
 * run and blocks patrolling, and reaching the last point triggers Start_Shooting.
 */
using UnityEngine;

public class Enemy_Gun_AI : MonoBehaviour {

	public GameObject Enemy_Animator;
	private Animator _animator;
	private GameObject player;

	private Transform[] Moving_Positions;
	private Transform destination;

	private int index_Num;
	private bool _start_Moving;

	private bool is_Shooting_State;
	private bool AlertEmAll;
	private bool is_Running;
	private bool _Keep_Moving;
	private bool once;

	public GameObject bulletPrefab;
	public GameObject bulltPoint;

	public int bulletDamage =5;
	// Use this for initialization
	void Start () {

		player = GameObject.FindGameObjectWithTag ("Player");

		_animator = Enemy_Animator.GetComponent <Animator> ();


	}
	
	// Update is called once per frame
	void Update () {
		if (player!=null) {
			float dist = Vector3.Distance (player.transform.position,transform.position);
			// once becomes true only when this object itself receives Alert_All, so the broadcast
			// repeats every frame while the player is in range until then.
			if (dist<=10 && !once) {

				GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			
				foreach (GameObject enemy in enemies) {

					enemy.SendMessage ("Alert_All");

				}
			}
		}

		if (AlertEmAll && is_Running) {
			
			Transform dest2 = Moving_Positions [Moving_Positions.Length - 1];

			transform.LookAt (dest2);
			// Every LookAt in this class is followed by this extra -90 degree turn about Y, so the
			// object ends up a quarter turn away from facing its target.
			transform.Rotate (0, -90, 0);

			transform.position = Vector3.MoveTowards (transform.position,
				dest2.position , 2.2f * Time.deltaTime);

			float distance = Vector3.Distance (dest2.position , transform.position);
			// Arrival ends the run. Clearing AlertEmAll stops this branch, while is_Shooting_State
			// stays true, so the patrol block below stays skipped.
			if (distance <= 0.2f) {
				Start_Shooting ();
				AlertEmAll = false;
			}
		}

		if (_start_Moving) {


			if(!is_Shooting_State) {

				if (_Keep_Moving) {

					transform.position = Vector3.MoveTowards (transform.position,
						destination.position, 1.2f * Time.deltaTime);


					transform.LookAt (destination);
					transform.Rotate (0, -90, 0);

					_animator.Play("walk");
				}
				float distance = Vector3.Distance (destination.position,transform.position);
				if (distance <= 0.2f) {
					_Keep_Moving = false;
					_animator.SetTrigger ("pose");
					_start_Moving = false;
				}
			}
		}

	}

	public void Shootin_AI (Transform[] spawning_Point) {

		Moving_Positions = spawning_Point;
		Assign_New_Target ();

	}

	public void Assign_New_Target() {

		// index_Num starts at 0, so the first target is point 1. With 4 points it goes 1, then 2,
		// then 3 meets Length-1 and resets to 1. Point 0 and the last point, which is the alarm
		// destination, are never patrol targets.
		index_Num++;
		if (index_Num >= Moving_Positions.Length-1) {
			index_Num = 1;
		}
		destination = Moving_Positions [index_Num];

		_start_Moving = true;
		_Keep_Moving = true;
		is_Shooting_State = false;


	}

	/// <summary>
	/// Faces the player with the same quarter-turn offset and fires the shoot trigger on the
	/// Animator. It reads player directly, which is found by tag in Start.
	/// </summary>
	public void Start_Shooting() {
		
		transform.LookAt (player.transform);
		transform.Rotate (0, -90, 0);
		_animator.SetTrigger ("shoot");

	}

	public void Shoot() {

		Instantiate (bulletPrefab, bulltPoint.transform.position, bulltPoint.transform.rotation);
	}

	public void Alert_All() {

		_animator.SetTrigger ("run");
		is_Shooting_State = true;
		is_Running = true;
		AlertEmAll = true;
		once = true;
	}
}
