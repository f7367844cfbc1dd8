/*
 * Binds a 0–100 slider to the saved SoundVolume and applies it as the 0–1 AudioListener volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundVolumeSlider : MonoBehaviour {

	public Slider TargetSlider;

	void OnEnable () {
		TargetSlider.minValue = 0;
		TargetSlider.maxValue = 100;
		TargetSlider.value = UserData.Instance.SaveData.SoundVolume;
	}

	public void SetVolume(){
		// A slider value of 73.6 stores 74 but sets the listener volume to 0.736; nothing is
		// written to storage here.
		UserData.Instance.SaveData.SoundVolume = Mathf.RoundToInt (TargetSlider.value);
		AudioListener.volume = TargetSlider.value / 100f;
	}
}
