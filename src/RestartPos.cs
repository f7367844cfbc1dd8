using UnityEngine;

/// <summary>
/// No behaviour; marks the respawn position and rotation.
/// </summary>
public class RestartPos : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
