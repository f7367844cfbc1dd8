/*
 * Spawns zombies when the player (the FootstepCaller object) enters the trigger, gated by
 * UserData's appear counter and a cap on live zombies. Each zombie walks TraceRouteList and then
 * one randomly chosen end point.
 */
using UnityEngine;
using System.Linq;

public class ZombieAppearArea : MonoBehaviour {
	public GameObject ZombiePrefab;
	public Transform AppearPoint;
	public Transform[] TraceRouteList;
	public Transform[] RouteLastList;
	public int AppearRate = 3;
	public bool OnceOnly;

	void OnTriggerEnter(Collider c){
		if (c.gameObject == FindObjectOfType<FootstepCaller> ().gameObject) {
			// Under ZombieLayer's five-child cap, with AppearRate 3, every third qualifying entry
			// spawns a zombie.
			if(UserData.Instance.AppearCheck (AppearRate) && FindObjectOfType<ZombieLayer>().transform.childCount < 5){
				GameObject z = Instantiate (ZombiePrefab, AppearPoint.transform.position, Quaternion.identity) as GameObject;
				z.transform.parent = FindObjectOfType<ZombieLayer>().transform;
				z.GetComponent<AutoWalk> ().Targets = TraceRouteList.ToArray ();
				// Ordering by random keys and taking one picks a random end point; an empty
				// RouteLastList adds none.
				Transform[] t = RouteLastList.OrderBy (l => Random.Range (0, 100)).Take(1).ToArray();
				z.GetComponent<AutoWalk> ().Targets = z.GetComponent<AutoWalk> ().Targets.Concat (t).ToArray ();
				if (OnceOnly) {
					// A one-time area removes its own trigger after the first spawn.
					Destroy (this.gameObject);
					z.GetComponent<AutoWalk> ().agent.speed = 1f;
				} else {
					z.GetComponent<AutoWalk> ().agent.speed = 1f;
				}
			}
		}
	}
}
