using UnityEngine;

/// <summary>
/// No behaviour; located with FindObjectOfType to reach the menu object.
/// </summary>
public class MenuPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
