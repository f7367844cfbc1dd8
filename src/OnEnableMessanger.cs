using UnityEngine;

/// <summary>
/// No behaviour; holds a Target reference.
/// </summary>
public class OnEnableMessanger : MonoBehaviour
{
    public GameObject Target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
