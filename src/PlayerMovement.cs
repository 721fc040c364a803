using UnityEngine;

/// <summary>
/// Turns the player to face a direction.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	public void SetDirection(DIRECTION direction) {
		if (direction == DIRECTION.Right) {
			transform.eulerAngles = new Vector3 (0, 90, 0);
		}
	}
}
