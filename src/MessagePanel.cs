using UnityEngine;
using UnityEngine.UI;

public class MessagePanel : MonoBehaviour {

	public GameObject Target;
	public Text Lbl;
	int MessageNo;

	void PlayMessage(string body){
		this.Lbl.text = body;
		Target.SetActive (true);
		var no = ++MessageNo;
		// Hides the message after 5 seconds unless a newer one was played; Target may have been
		// destroyed by then.
		AsyncManager.AddDelayedAction (5f, () => {
			try{
				if(Target != null && no == MessageNo){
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
