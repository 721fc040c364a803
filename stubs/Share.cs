// Stand-in for the device's share sheet: share_game() only records that a share was asked.
using UnityEngine;

public class Share : MonoBehaviour
{
	public int shares_asked;

	public void share_game()
	{
		shares_asked++;
		Debug.Log("share sheet opened");
	}
}
