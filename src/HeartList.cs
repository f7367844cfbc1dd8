/*
 * Rebuilds the three heart icons from the saved HP each time the object is enabled, clearing the
 * old icons first.
 */
using UnityEngine;

public class HeartList : MonoBehaviour
{
    [Header("Prefab")]
    public GameObject MaxPrefab;
    public GameObject DamagedPrefab;
    public GameObject RiskyPrefab;
    public GameObject EmptyPrefab;

    // Use this for initialization
    void OnEnable()
    {
        this.gameObject.RemoveAllChildren();

        // Each case adds three icons: 3 HP gives three full, 2 gives two damaged and one empty, 1
        // gives one risky and two empty, and 0 gives three empty; any other value leaves the list
        // empty.
        switch(UserData.Instance.SaveData.HP){
            
            case 3:
                GOHelper.AddLoadedUI(MaxPrefab, this.transform);
                GOHelper.AddLoadedUI(MaxPrefab, this.transform);
                GOHelper.AddLoadedUI(MaxPrefab, this.transform);
                break;
            case 2:
                GOHelper.AddLoadedUI(DamagedPrefab, this.transform);
                GOHelper.AddLoadedUI(DamagedPrefab, this.transform);
                GOHelper.AddLoadedUI(EmptyPrefab, this.transform);
                break;
            case 1:
                GOHelper.AddLoadedUI(RiskyPrefab, this.transform);
                GOHelper.AddLoadedUI(EmptyPrefab, this.transform);
                GOHelper.AddLoadedUI(EmptyPrefab, this.transform);
                break;
            case 0:
                GOHelper.AddLoadedUI(EmptyPrefab, this.transform);
                GOHelper.AddLoadedUI(EmptyPrefab, this.transform);
                GOHelper.AddLoadedUI(EmptyPrefab, this.transform);
                break;
        }
    }

}
