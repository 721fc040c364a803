using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs: the furthest unlocked level, the saved hero and
/// weapon, and the level chosen to play.
/// </summary>
public class game_data {

	static game_data instance;
	public static game_data Instance {
		get {
			if (instance == null) {
				instance = new game_data ();
			}
			return instance;
		}
	}

	public int level_no;
	public string player_rank;

	game_data() {
		level_no = get_level_no ();
	}

	public int get_level_no() {
		return PlayerPrefs.GetInt ("levels_unlocked", 1);
	}

	public void set_level_no(int n) {
		PlayerPrefs.SetInt ("levels_unlocked", n);
	}

	public int get_ist_character_no() {
		return get_ist_weapon_no ();
	}

	public int get_ist_weapon_no() {
		return PlayerPrefs.GetInt ("ist_weapon_no", 1);
	}

	public void set_ist_weapon_no(int n) {
		PlayerPrefs.SetInt ("ist_weapon_no", n);
	}
}
