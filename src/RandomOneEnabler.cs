/*
 * Keeps one randomly chosen PickUpItem child active and destroys the rest.
 */
using UnityEngine;

public class RandomOneEnabler : MonoBehaviour
{
    public string ItemKey;

    void Start()
    {

        int len = GetComponentsInChildren<PickUpItem>().Length;
        // The index runs from 0 to len minus 1; with no children the loop never runs, and because
        // Destroy is deferred the repeated lookups return the same order.
        int num = Random.Range(0, len);

        for (int i = 0; i < len; i++)
        {
            if (i == num)
            {
                GetComponentsInChildren<PickUpItem>()[i].gameObject.SetActive(true);
            }else{
                Destroy (GetComponentsInChildren<PickUpItem>()[i].gameObject);
            }
        }
    }
}
