/*
 * Static helpers for building and clearing GameObject hierarchies, mostly for UI. Clearing comes
 * in two forms: deferred Destroy for play mode and DestroyImmediate for the editor. The Add
 * methods clone a prefab or create an empty object under a parent and reset its local scale to
 * one. AddLoadedUI also copies the prefab's RectTransform layout onto the clone. AddNewUIAsync is
 * a coroutine that spreads the same work over two frames and hands the clone to a callback.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// GameObject系のHELPERクラス
/// </summary>
public class GOHelper : ScriptableObject {
	
	public static void SetParent(GameObject target, GameObject parent){
		target.transform.parent = parent.transform;
	}

	/// <summary>
	/// 指定したGameObjectの子をDestroy
	/// </summary>
	public static void RemoveAllChildren(GameObject target)
	{
		if (target.transform.childCount > 0)
		{
			// Destroy is deferred to the end of the frame, so childCount stays the same during
			// this loop and indexing by i still reaches each child.
			for (int i = 0; i < target.transform.childCount; i++)
			{
				GameObject go = target.transform.GetChild(i).gameObject;
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// Only deactivates the children; they stay in the hierarchy and can be reactivated later.
	/// </summary>
	public static void InactiveAllChildren(GameObject target)
	{
		if (target.transform.childCount > 0)
		{
			for (int i = 0; i < target.transform.childCount; i++)
			{
				GameObject go = target.transform.GetChild(i).gameObject;
				go.SetActive (false);
			}
		}
	}

	/// <summary>
	/// 指定したGameObjectの子をDestroyImmediate ※Editor向け
	/// </summary>
	public static void RemoveAllChildrenForEditor(GameObject target)
	{
		if (target.transform.childCount > 0)
		{
			// DestroyImmediate detaches the child at once, so index 0 is always the next child and
			// childCount reaches zero.
			while (target.transform.childCount > 0)
			{
				GameObject go = target.transform.GetChild(0).gameObject;
				GameObject.DestroyImmediate(go);
			}
		}
	}

	public static GameObject AddNewUI(GameObject prefab, Transform parent = null){
		GameObject ui = GameObject.Instantiate (prefab) as GameObject;
		// Setting transform.parent keeps the world position, so the local scale is reset
		// afterwards.
		ui.transform.parent = parent;
		ui.transform.localScale = Vector3.one;
		return ui;
	}

	public static GameObject AddNewUI(Transform parent = null){
		GameObject go = new GameObject ();
		go.transform.parent = parent;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static IEnumerator AddNewUIAsync(GameObject prefab, Transform parent = null, Action<GameObject> OnEndAct = null){
		// Instantiate copies the prefab's active state, so hiding the prefab first makes the clone
		// start inactive; the prefab is reactivated at the end.
		prefab.SetActive (false);
		yield return null;
		var NewRow = GameObject.Instantiate (prefab) as GameObject;
		NewRow.transform.parent = parent;
		NewRow.transform.localScale = Vector3.one;
		yield return null;
		NewRow.SetActive (true);
		prefab.SetActive (true);
		if(OnEndAct != null){
			OnEndAct (NewRow);
		}
	}

	public static GameObject AddLoadedUI(GameObject prefab, Transform parent = null){
		GameObject ui = AddNewUI (prefab, parent);
		RectTransform rt = ui.GetComponent<RectTransform> ();
		// Both objects need a RectTransform, or GetComponent returns null and these lines throw.
		rt.anchoredPosition = prefab.GetComponent<RectTransform> ().anchoredPosition;
		rt.sizeDelta = prefab.GetComponent<RectTransform> ().sizeDelta;
		return ui;
	}
}
