/*
 * Adds key to the save flags when the scene's CharacterController object enters this trigger.
 */
using UnityEngine;

public class EnterFlgOn : MonoBehaviour 
{
    public string key;
    void OnTriggerEnter(Collider c)
    {
        if(c.gameObject == FindObjectOfType<CharacterController>().gameObject)
        {
            UserData.Instance.AddFlg(key);
        }
    }
}
