/*
 * Turns the camera over 0.3 seconds toward a point 0.8 units above the target, only once until the
 * respawn clears StartingKillCam.
 */
using UnityEngine;

public class KillingCameraWork : MonoBehaviour {

	public bool StartingKillCam;

	void StartCam(Transform Target){
		if(!StartingKillCam){
			StartingKillCam = true;
			Debug.LogWarning ("StartKillCam");
			iTween.LookTo(this.gameObject,iTween.Hash("time",0.3f,
				"looktarget",Target.position + Vector3.up * 0.8f));
				

		}

	}
}
