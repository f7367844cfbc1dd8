using UnityEngine;

public class OpeningController : MonoBehaviour {

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Any key or 30 seconds starts loading Main; this may run again on later frames while
		// loading.
		if(Input.anyKeyDown || Time.timeSinceLevelLoad > 30f){
			Application.LoadLevelAsync ("Main");
		}
	}
}
