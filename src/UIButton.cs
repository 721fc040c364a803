/*
 * Holds one shared static flag, pressed, false until set.
 */
using UnityEngine;

public class UIButton : MonoBehaviour {

	public static bool pressed;
}
