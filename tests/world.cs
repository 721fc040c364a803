// Starts a scene fresh, as the game would: PlayerPrefs cleared (then seeded), static state back to a
// new launch, the scene built by example/'s builders and its first frame run.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share this static state, which is why the assembly attribute above makes them run one at a
/// time. Call start before any other helper, since the lookups search whatever scene it last
/// loaded, by object name, through Host.find.
/// </summary>
public static class world
{
	public static void start(string scene, params (string key, object value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs)
		{
			// Only int and float keep their type; anything else is cast to string, so a double or
			// bool value throws InvalidCastException. Write 0.5f, not 0.5.
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Host.reset();
		// A fixed seed makes random outcomes repeat the same way on every run.
		Random.InitState(1);
		main_menu_1.coming_from_inner_scene = false;
		main_menu_1.skip_splash = false;
		IngameGui.home_Btn = false;
		IngameGui.rate_us_iterator = 1;
		game_data.Instance.level_no = game_data.Instance.get_level_no();
		scenes.register();
		Host.load_scene(scene);
		Host.frame();
	}

	public static main_menu_1 menu { get { return get<main_menu_1>("Canvas"); } }
	public static IngameGui gui { get { return get<IngameGui>("Ingamegui"); } }

	public static GameObject obj(string name) { return Host.find(name); }
	public static T get<T>(string name) where T : class { return Host.find(name).GetComponent<T>(); }
	public static bool shown(string name) { return Host.find(name).activeInHierarchy; }
	public static string text(string name) { return get<Text>(name).text; }
	public static Image image(string name) { return get<Image>(name); }
	public static int pref(string key) { return PlayerPrefs.GetInt(key); }
	public static string scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
	public static void frames(int n) { for (int i = 0; i < n; i++) Host.frame(); }
	/// <summary>
	/// Unity's FindObjectsOfType skips inactive objects, so hidden ones are not counted.
	/// </summary>
	public static int count<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Length; }
}
