/*
 * Capture entry point: Killed, reached by message with the capturer's Transform, runs only while
 * KilledFlg is clear. It freezes movement, aims the kill camera and calls CapturedByServant 0.6
 * seconds later; the respawn clears the flag again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class KillCamControll : MonoBehaviour {

	public bool KilledFlg;

	void Killed(Transform Target){
		if(!KilledFlg){
			KilledFlg = true;
			GetComponent<CharacterController> ().enabled = false;
			GetComponent<FirstPersonController> ().enabled = false;
			Camera.main.SendMessage ("StartCam",Target);

			StartCoroutine (WaitForDie());
		}

	}

	IEnumerator WaitForDie(){
		yield return new WaitForSeconds (0.6f);
		GameController.Instance.CapturedByServant();
	}
}
