/*
 * OpenDoor blacks out the screen, then after 0.5 seconds plays the sound, clears the blackout,
 * destroys DestroyList, activates EnableList and destroys this object, so the change happens while
 * the screen is dark.
 */
using UnityEngine;

public class OpenLock : MonoBehaviour {

	public string ItemKey;
	public bool KeyChecked;
	public AudioClip clip;

	public GameObject[] DestroyList;
	public GameObject[] EnableList;

	public void OpenDoor(){
		FindObjectOfType<BlackoutFilm> ().SetVisible (true);
		AsyncManager.AddDelayedAction (0.5f, () => {
			AudioSource.PlayClipAtPoint (clip, this.transform.position);
			FindObjectOfType<BlackoutFilm> ().SetVisible (false);
			foreach(GameObject go in DestroyList){
				Destroy (go);
			}
			foreach(GameObject go in EnableList){
				go.SetActive(true);
			}
			Destroy (this.gameObject);
		});

	}

}
