using System.Collections;
using UnityEngine;

/// <summary>
/// The hurricane's slow motion: time slows, and runs at 1 again after its 7 s cooldown.
/// </summary>
public class time_controller : MonoBehaviour {

	public float slow_time_scale = 0.5f;
	public float slow_duration = 7f;

	public void Start_Work() {
		Time.timeScale = slow_time_scale;
		StartCoroutine (back_to_normal ());
	}

	IEnumerator back_to_normal() {
		yield return new WaitForSeconds (slow_duration);
		Time.timeScale = 1f;
	}
}
