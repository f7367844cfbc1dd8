using UnityEngine;

public class LookToTransform : MonoBehaviour {

	public Transform Target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The x angle is zeroed after LookAt, which removes pitch from the rotation.
		transform.LookAt (Target);
		transform.localRotation = Quaternion.Euler (0f, transform.localEulerAngles.y,
			transform.localEulerAngles.z);
	}
}
