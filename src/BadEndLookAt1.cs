using UnityEngine;

/// <summary>
/// No behaviour; marks a point the camera looks at in the bad ending.
/// </summary>
public class BadEndLookAt1 : MonoBehaviour {
}
