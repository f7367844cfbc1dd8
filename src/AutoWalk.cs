using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A zombie: walks its Targets in order and stays at the last. StartSearching sends it to where the
/// player is, then it goes on with its route. Reaching the player sends Killed to KillCamControll.
/// </summary>
public class AutoWalk : MonoBehaviour {

	public Transform[] Targets;
	public NavMeshAgent agent;

	private int TargetNo;
	private bool Searching;

	void Awake(){
		agent = GetComponent<NavMeshAgent> ();
	}

	void Update(){
		KillCamControll player = FindObjectOfType<KillCamControll> ();
		if(player != null && Vector3.Distance(transform.position, player.transform.position) < 1f){
			player.SendMessage ("Killed", this.transform);
		}

		if(Searching){
			if(agent.remainingDistance < 0.5f){
				Searching = false;
			}
		}else if(Targets != null && TargetNo < Targets.Length){
			agent.destination = Targets [TargetNo].position;
			if(agent.remainingDistance < 0.5f && TargetNo < Targets.Length - 1){
				TargetNo++;
			}
		}
	}

	void StartSearching(){
		Searching = true;
		agent.destination = FindObjectOfType<CharacterController> ().transform.position;
	}
}
