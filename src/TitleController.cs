/*
 * After three seconds in the scene, any key starts loading "loading".
 */
using UnityEngine;

public class TitleController : MonoBehaviour {

	void Start () {
	
	}
	
	 void Update(){
		if (Input.anyKeyDown && Time.timeSinceLevelLoad > 3) {
			Application.LoadLevelAsync ("loading");
		}
	}
}
