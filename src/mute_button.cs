using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the muted or unmuted sprite for the saved "Music" (sprite_swap) or "Sound" (sprite_swap2).
/// </summary>
public class mute_button : MonoBehaviour {

	public Sprite muted;
	public Sprite unmuted;

	public void sprite_swap() {
		GetComponent<Image> ().sprite = PlayerPrefs.GetString ("Music") == "yes" ? muted : unmuted;
	}

	public void sprite_swap2() {
		GetComponent<Image> ().sprite = PlayerPrefs.GetString ("Sound") == "yes" ? muted : unmuted;
	}
}
