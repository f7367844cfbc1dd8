using UnityEngine;

/// <summary>
/// No behaviour; acts as a marker.
/// </summary>
public class PhantomCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
