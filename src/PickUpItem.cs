/*
 * Gives its item when the player comes within 3 units. With room, the item and GainedFlg are
 * added, a message and sound play and the object is destroyed; without room a can't-carry message
 * plays.
 */
using UnityEngine;

public class PickUpItem : MonoBehaviour
{

    public string ItemKey;
    public string GainedFlg;

    public AudioClip clip;

    /// <summary>
    /// Set on each attempt and cleared only beyond 5 units, so the full-inventory message plays
    /// once per approach instead of every frame.
    /// </summary>
    private bool PickingUp;

	public GameObject AutoEnabler;

	void Update(){
		if(Vector3.Distance(transform.position,FindObjectOfType<CharacterController>().transform.position) < 3f && !PickingUp){
			PickingUp = true;

			if(UserData.Instance.CanGainItem()){
				UserData.Instance.AddNewItem (ItemKey);
				UserData.Instance.AddFlg (GainedFlg);
                FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese ? UserData.Instance.ItemName(ItemKey) + "を手に入れた。" : "You gained " + UserData.Instance.ItemName(ItemKey)+".");
				AudioSource.PlayClipAtPoint (clip, this.transform.position);
				// Destroy takes effect after this frame, so the lines below still run.
				Destroy (this.gameObject);

				FindObjectOfType<FootstepCaller> ().SendMessage ("PlayedFootstep");
				if(AutoEnabler != null) AutoEnabler.SetActive (true);
			}else{
                FindObjectOfType<MessagePanel>().SendMessage("PlayMessage", Application.systemLanguage == SystemLanguage.Japanese ? "これ以上持てない。" : "You can't carry any more.");
			}
		}else if(Vector3.Distance(transform.position,FindObjectOfType<CharacterController>().transform.position) > 5f && PickingUp){
			PickingUp = false;
		}
	}
}
