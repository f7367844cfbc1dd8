/*
 * Unless LoseYourSound is set (reading Eibon sets it), PlayedFootstep sends StartSearching to
 * every AutoWalk within 16 units of this object.
 */
using UnityEngine;

public class FootstepCaller : MonoBehaviour 
{
    void PlayedFootstep()
    {
        if(UserData.Instance.LoseYourSound) return;
        Debug.Log("PlayedFootstep()");
        var objs = FindObjectsOfType<AutoWalk>();
        foreach(var o in objs)
        {
            if(Vector3.Distance(transform.position, o.transform.position) < 16f)
            {
                o.SendMessage("StartSearching");
            }
        }
    }
}
