/*
 * Moves a spawned enemy bullet toward target at 50 units per second and damages the Player on
 * contact. The bullet removes itself on arrival, on a hit or after about five seconds.
 */
using System.Collections;
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour {

	[HideInInspector]
	public Vector3 target;
	public bool is_rocket;

	GameObject player;
	GameObject B_Point;
    public bool on_boat;
    public float damage = 5f;

    // Use this for initialization
    void Awake () {
		B_Point = GameObject.FindGameObjectWithTag ("PlayerBulletPoint");
		player = GameObject.FindGameObjectWithTag ("Player");
		// Default aim is scattered around PlayerBulletPoint. Shooters that set target after
		// Instantiate replace it before Start, so Start's LookAt faces the final aim.
		target = new Vector3 (B_Point.transform.position.x + Random.Range (-2, 2),
			B_Point.transform.position.y + Random.Range (-0.5f, 0.5f),
			B_Point.transform.position.z + Random.Range (-1.5f, 0.5f));
		transform.LookAt (target);
	}

    private void Start() {
		transform.LookAt (target);
	}

	// Update is called once per frame
	void Update () {
		if (target != Vector3.zero) {
			if (transform.position == target) {
				Destroy (gameObject);
				return;
			}
            transform.position = Vector3.MoveTowards(transform.position, target, 50f * Time.deltaTime);
            transform.LookAt(target);
        }

		// A new timer starts every frame, and the first one ends the bullet about five seconds
		// after its first Update.
		StartCoroutine (destroy_after ());
	}

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            player.SendMessage("Enemy_BulletHit",damage);
            Destroy(gameObject);
        }
    }

    IEnumerator destroy_after() {
		yield return new WaitForSeconds (5f);
		Destroy (gameObject);
	}
}
