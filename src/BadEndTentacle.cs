using UnityEngine;

public class BadEndTentacle : MonoBehaviour {

	public GameObject Target;

	/// <summary>
	/// Shows the tentacle during the bad ending.
	/// </summary>
	public void GoAction(){
		Target.SetActive (true);
	}
}
