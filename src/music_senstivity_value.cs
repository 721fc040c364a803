/*
 * Keeps the music volume setting by loading music_value from PlayerPrefs, saving 0.5 as the
 * default when the key is absent. The value is then copied to the slider and
 * GameManager.music_volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class music_senstivity_value : MonoBehaviour {

	public Slider sen_slider;
	// Use this for initialization
	void OnEnable () {

		set_value ();
	}

	void Start () {

		set_value ();
	}

	public void on_slider_change() {

		float temp_value = sen_slider.value;
		// The value is clamped to 0–1 before saving, and set_value then reloads it so the slider,
		// the stored value and GameManager agree.
		temp_value = Mathf.Clamp (temp_value, 0.0f, 1.0f);
		PlayerPrefs.SetFloat ("music_value", temp_value);
		set_value ();
	}

	public void set_value() {
		float value;
		if (PlayerPrefs.HasKey ("music_value") == false) {
			PlayerPrefs.SetFloat ("music_value", 0.5f);
			value = 0.5f;
		
		} else {

			value = PlayerPrefs.GetFloat ("music_value");
		}
		sen_slider.value = value;
		GameManager.music_volume = value;
	}
}
