/*
 * When the player's CharacterController enters the trigger, first-person control is disabled, the
 * clip plays at the camera, and GameController handles the capture.
 */
using UnityEngine;

public class WaterFallout : MonoBehaviour {
	public AudioClip clip;

	void OnTriggerEnter(Collider c){
		// The player is taken to be the scene's first CharacterController.
		if (c.gameObject == FindObjectOfType<CharacterController> ().gameObject) {
			FindObjectOfType<CharacterController> ().enabled = false;
			FindObjectOfType<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().enabled = false;
			AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
			GameController.Instance.CapturedByServant (1, 0);
		}
	}
}
