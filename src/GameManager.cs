using UnityEngine;

/// <summary>
/// Level-wide state on the Ingamegui object: kills, whether the game has ended, and the volumes.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int total_enemies_killed;
	public static bool is_game_ended;
	public static float music_volume;
	public static float sound_volume;

	void Start () {
		total_enemies_killed = 0;
		is_game_ended = false;
	}
}
