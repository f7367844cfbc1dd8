using UnityEngine;
using UnityEngine.UI;

public class MessagePanel : MonoBehaviour {

	public GameObject Target;
	public Text Lbl;

	void PlayMessage(string body){
		this.Lbl.text = body;
		Target.SetActive (true);
		// Hides the message after 5 seconds; Target may have been destroyed by then.
		AsyncManager.AddDelayedAction (5f, () => {
			try{
				if(Target != null){
					Target.SetActive (false);
				}
			}catch{

			}
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
