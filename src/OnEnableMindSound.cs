/*
 * Each time the object is enabled, asks MindSound to play its clip as music.
 */
using UnityEngine;

public class OnEnableMindSound : MonoBehaviour {

	public AudioClip clip;

	void OnEnable(){
		FindObjectOfType<MindSound> ().SendMessage ("PlayMusic",clip);
	}
	
}
