/*
 * Holds one shared static flag, is_tut_running, false until set.
 */
using UnityEngine;

public class tut_manager_for_main_menu : MonoBehaviour {

	public static bool is_tut_running;
}
