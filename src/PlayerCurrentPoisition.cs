/*
 * Places this map marker at the player's world x and z doubled, once per enable: a player at x 10,
 * z -5 lands at (20, -10).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerCurrentPoisition : MonoBehaviour
{


    // Use this for initialization
    void OnEnable()
    {
        Transform target = FindObjectOfType<FirstPersonController>().transform;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(target.position.x * 2f, target.position.z * 2f);
    }
}
