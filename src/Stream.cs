/*
 * Holds one shared static flag, is_Playing_Video, false until set.
 */
using UnityEngine;

public class Stream : MonoBehaviour {

	public static bool is_Playing_Video;
}
