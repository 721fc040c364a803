using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Once enabled, incrementStep rises from 0 to 1 over fade_time seconds while the Image fades out;
/// then the object hides itself, so the next enable fades again.
/// </summary>
public class curve_fadeout_image : MonoBehaviour {

	public float fade_time = 1f;
	public float incrementStep;

	void OnEnable () {
		incrementStep = 0f;
	}

	void Update () {
		incrementStep = Mathf.Clamp (incrementStep + Time.deltaTime / fade_time, 0f, 1f);
		Image image = GetComponent<Image> ();
		image.color = new Color (image.color.r, image.color.g, image.color.b, 1f - incrementStep);
		if (incrementStep >= 1f) {
			gameObject.SetActive (false);
		}
	}
}
