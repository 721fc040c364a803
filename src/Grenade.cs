/*
 * Counts down a timer set from delay and then detonates once. The blast spawns a raised explosion
 * effect, sends Death to each Enemy-tagged object closer than min_explode_distance with an effect
 * at each, and destroys the grenade.
 */
using UnityEngine;
using System.Collections;

public class Grenade : MonoBehaviour
{
    public float delay = 1f;

    public float blastRedius = 5000f;
    public float force = 100000f;
    public GameObject explosionEffect;

    float countDown;
    bool hasExploded;
    float max_explode_distance = 1500;
    float min_explode_distance = 600;
    // Use this for initialization
    private void Start()
    {
        countDown = delay;
    }

    // Update is called once per frame
    private void Update()
    {
        countDown -= Time.deltaTime;

        if (countDown <= 0f && !hasExploded)
        {
            Explode();
            hasExploded = true;
        }
    }

    private void Explode()
    {
        // StartCoroutine runs check_and_strike immediately up to its only yield, so every enemy is
        // checked while this object still exists, before the Destroy call below.
        StartCoroutine(check_and_strike());
       
        // The effect is placed one unit above the grenade.
        Vector3	pos = new Vector3(transform.position.x,transform.position.y+1,transform.position.z);
		Instantiate (explosionEffect, pos, transform.rotation);


        Collider[] colliders = Physics.OverlapSphere(transform.position, blastRedius);
        Destroy(gameObject);
    }
    private IEnumerator check_and_strike()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject go in objs)
        {

            if (go != null) {
                float distance = Vector3.Distance(go.transform.position, transform.position);
                // An enemy must be closer than 600 world units to receive Death; being inside
                // blastRedius is not enough. DontRequireReceiver lets objects without a Death
                // method pass silently.
                if (distance < min_explode_distance && go != null)
                {
                    

                    go.SendMessage("Death", SendMessageOptions.DontRequireReceiver);
                    Instantiate(explosionEffect, go.transform.position, go.transform.rotation);
                }
                else
                {
                   
                    if (distance < max_explode_distance && go != null)
                    {
                    }
                }
            }
        }
        yield return null;
    }
}
