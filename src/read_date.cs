/*
 * Holds one shared static flag, dev_release, false until set.
 */
using UnityEngine;

public class read_date : MonoBehaviour {

	public static bool dev_release;
}
