using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading panel: loads the named scene, or the current one again.
/// </summary>
public class loading_scene : MonoBehaviour {

	public void start_loading(string scene) {
		SceneManager.LoadScene (scene);
	}

	public void start_loading_loaded() {
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
