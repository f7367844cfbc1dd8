using UnityEngine;

/// <summary>
/// No behaviour; serves as a marker component.
/// </summary>
public class KillingExistance : MonoBehaviour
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
