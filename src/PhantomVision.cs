/*
 * Shows Target while NamelessCultEye is above zero and hides it otherwise, calling SetVisible only
 * when that state changes.
 */
using UnityEngine;

public class PhantomVision : MonoBehaviour {

	public GameObject Target;
	public bool OnVision;

	public void SetVisible(bool val){
		Target.SetActive (val);
		OnVision = val;
	}

	void Update(){
		if(OnVision){
			if(UserData.Instance.NamelessCultEye <= 0f){
				SetVisible(false);
			}
		}else{
			if(UserData.Instance.NamelessCultEye > 0f){
				SetVisible(true);
			}
		}
	}
}
