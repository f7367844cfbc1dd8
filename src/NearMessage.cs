/*
 * Plays its message, Japanese or English by system language, when the main camera comes within 5
 * units. It re-arms only after the camera moves beyond 10, so standing at the edge does not repeat
 * it, and OnceOnly removes the component after the first message.
 */
using UnityEngine;

public class NearMessage : MonoBehaviour {

	public bool Activated;
	public bool OnceOnly;
	public string Body;
	public string BodyEn;

	void Update(){
		if(!Activated){
			if(Vector3.Distance(Camera.main.transform.position,transform.position) < 5f){
				Activated = true;
				FindObjectOfType<MessagePanel>().SendMessage("PlayMessage",Application.systemLanguage == SystemLanguage.Japanese ? Body : BodyEn);

				if(OnceOnly){
					Destroy (this);
				}
			}
		}else{
			if(Vector3.Distance(Camera.main.transform.position,transform.position) > 10f){
				Activated = false;
			}
		}
	}
}
