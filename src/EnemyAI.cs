using UnityEngine;

/// <summary>
/// An Enemy-tagged enemy that dies when the air strike's grenade reaches it.
/// </summary>
public class EnemyAI : MonoBehaviour {

	public static int Death_Count_For_Bar;

	public void Death() {
		Death_Count_For_Bar++;
		GameManager.total_enemies_killed++;
		Destroy (gameObject);
	}
}
