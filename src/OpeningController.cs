using UnityEngine;

public class OpeningController : MonoBehaviour {

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Any key or 30 seconds starts loading Main once; the controller then stops, so no
		// other load starts while loading.
		if(Input.anyKeyDown || Time.timeSinceLevelLoad > 30f){
			Application.LoadLevelAsync ("Main");
			enabled = false;
		}
	}
}
