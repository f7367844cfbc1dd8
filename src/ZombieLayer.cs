/*
 * Destroys all spawned zombies, then sends PlayedFootstep to the FootstepCaller.
 */
using UnityEngine;

public class ZombieLayer : MonoBehaviour {
	void ClearZombies(){
		GOHelper.RemoveAllChildren (this.gameObject);
		FindObjectOfType<FootstepCaller> ().SendMessage ("PlayedFootstep");
	}
}
