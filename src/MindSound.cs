using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MindSound : MonoBehaviour
{

	/// <summary>
	/// Does nothing if the newest source, the music playing on, has a clip of the same name;
	/// otherwise fades out all current sources and fades in a new looping one.
	/// </summary>
	public void PlayMusic(AudioClip clip){

		bool Set = true;
		foreach(AudioSource asc in GetComponents<AudioSource>()){
			// Sources come oldest first; the ones before the newest are fading out.
			Set = true;
			if(asc.clip.name == clip.name){
				Set = false;
			}
		}

		if(Set){
			StopMusic();

			AudioSource music = gameObject.AddComponent<AudioSource> ();
			music.clip = clip;
			music.volume = 0f;
			music.minDistance = 500f;
			music.loop = true;
			music.Play ();
			StartCoroutine (Fadein(music));
		}

	}

	public void StopMusic(){
		// Running fades end first, so no source is faded in and out at once.
		StopAllCoroutines ();
		foreach(AudioSource asc in GetComponents<AudioSource> ()){
			StartCoroutine (Fadeout (asc));
		}

	}

	/// <summary>
	/// Raises volume by 0.05 every 0.05 s, about one second to full; stops if the source is
	/// destroyed.
	/// </summary>
	IEnumerator Fadein(AudioSource asc){

		while(asc.volume < 1f){
			asc.volume += 0.05f;
			yield return new WaitForSeconds (0.05f);
			if(asc == null){
				break;
			}
		}
	}

	/// <summary>
	/// The source component is destroyed once faded, so stopped tracks never pile up.
	/// </summary>
	IEnumerator Fadeout(AudioSource asc){
		while(asc.volume > 0f){
			asc.volume -= 0.05f;
			yield return new WaitForSeconds (0.05f);
			if(asc == null){
				break;
			}
		}
		if(asc != null){
			Destroy (asc);
		}
	}
}
