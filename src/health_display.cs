using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An enemy's health bar: fills its Image to health / 100.
/// </summary>
public class health_display : MonoBehaviour {

	public void change_health(int health) {
		GetComponent<Image> ().fillAmount = health / 100f;
	}
}
