using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one saved count, such as "air_strike_count", in the Text beside it.
/// </summary>
public class show_values : MonoBehaviour {

	public string key;

	void OnEnable () {
		show ();
	}

	public void show() {
		GetComponent<Text> ().text = PlayerPrefs.GetInt (key).ToString ();
	}
}
