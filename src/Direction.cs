/*
 * Every frame copies only the x component of XTarget's local rotation quaternion.
 */
using UnityEngine;

public class Direction : MonoBehaviour 
{
    public Transform XTarget;
    void Start () {
	
    }
	
    void Update () {
        var rot = transform.localRotation;
        rot.x = XTarget.localRotation.x;
        transform.localRotation = rot;
    }
}
