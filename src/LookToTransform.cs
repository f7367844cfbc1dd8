using UnityEngine;

public class LookToTransform : MonoBehaviour {

	public Transform Target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The x component is zeroed after LookAt, which removes pitch from the rotation.
		transform.LookAt (Target);
		transform.localRotation = new Quaternion (0f, transform.localRotation.y,
			transform.localRotation.z, transform.localRotation.w);
	}
}
