/*
 * Keeps the volume slider, the value saved in PlayerPrefs under sound_value and
 * GameManager.sound_volume matched; a slider change is clamped to 0–1, saved, then read back
 * through set_value.
 */
using UnityEngine;
using UnityEngine.UI;

public class sound_senstivity_value : MonoBehaviour 
{
	public Slider sen_slider;
	void OnEnable()
	{
		set_value();
	}
	void Start()
	{
		set_value();
	}


	public void on_slider_change()
	{
		float sen_value_1 =sen_slider.value;
		sen_value_1 = Mathf.Clamp(sen_value_1,0f,1f);
		PlayerPrefs.SetFloat("sound_value",sen_value_1);
			
		set_value();
	}

	public void set_value()
	{
		float sen_value;
		// On first run the key is missing, so 0.5 is saved and used as the default.
		if(!PlayerPrefs.HasKey("sound_value"))
		{
			PlayerPrefs.SetFloat("sound_value",0.5f);
			sen_value = 0.5f;
		}
		else
		{
			sen_value = PlayerPrefs.GetFloat("sound_value");
		}
		sen_slider.value = sen_value;
		GameManager.sound_volume =  sen_value;
	}
}
