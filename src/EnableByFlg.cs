/*
 * Each time this object is enabled, sets Target to val if the save flags contain key.
 */
using UnityEngine;

public class EnableByFlg : MonoBehaviour 
{
    public string key;
    public GameObject Target;
    public bool val = true;

    void OnEnable()
    {
        if(UserData.Instance.SaveData.FlgList.Contains(key) && Target != null)
        {
            Target.SetActive(val);
        }
    }
}
