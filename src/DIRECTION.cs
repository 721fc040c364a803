/// <summary>
/// Facing choices for PlayerMovement.SetDirection; Right is the only value.
/// </summary>
public enum DIRECTION {
	Right
}
