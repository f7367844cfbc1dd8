/*
 * Rebuilds the item icons on enable: each held key picks the prefab named "ItemIcon" plus the key,
 * such as ItemIconBox for Box, and keys with no such prefab are skipped.
 */
using UnityEngine;
using System.Linq;

public class ItemListPanel : MonoBehaviour {

	[Header("Prefabs")]
	public GameObject[] IconPrefab;

	void OnEnable(){
		this.gameObject.RemoveAllChildren();
		foreach(string key in UserData.Instance.SaveData.Items){
			GameObject prefab = IconPrefab.Where (p =>
				p.name == "ItemIcon" + key
			).FirstOrDefault();
			if(prefab != null){
				GOHelper.AddLoadedUI(prefab, this.transform);
			}


		}
	}
}
