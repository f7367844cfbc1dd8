using UnityEngine;
using System.Collections;

/// <summary>
/// Runs actions after a delay in game time. The instance is made by Singleton and survives scene
/// loads, so a delayed action still runs after the scene changes.
/// </summary>
public class AsyncManager : Singleton<AsyncManager> {

	public static void AddDelayedAction(float seconds, System.Action act){
		mInstance.StartCoroutine (DelayedAction (seconds, act));
	}

	static IEnumerator DelayedAction(float seconds, System.Action act){
		yield return new WaitForSeconds (seconds);
		act ();
	}
}
