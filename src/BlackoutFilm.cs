using UnityEngine;

public class BlackoutFilm : MonoBehaviour {

	public GameObject Target;

	/// <summary>
	/// Shows or hides the black film; called directly and by SendMessage.
	/// </summary>
	public void SetVisible(bool val){
		Target.SetActive (val);
	}
}
