using UnityEngine;

/// <summary>
/// Plays the game's sound effects unless sound is muted ("Sound" saved as "yes").
/// </summary>
public class sound_manager : MonoBehaviour {

	public AudioClip coin_sound;
	public AudioClip fire_sound;
	public AudioClip you_spotted;

	void play(AudioClip clip) {
		if (PlayerPrefs.GetString ("Sound") == "yes") {
			return;
		}
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = clip;
		source.Play ();
	}

	public void play_coin_sound() {
		play (coin_sound);
	}

	public void play_fire_sound() {
		play (fire_sound);
	}

	public void play_you_spotted() {
		play (you_spotted);
	}
}
