/*
 * Save records that serialize to JSON through LitJson. The base class gives each record a new GUID
 * and a creation time when it is constructed. StoredUser adds the player's counters, item list,
 * flags, volume and play time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ItemPosData {
	public int Position;
	public string ItemKey;
}

public class StoredData {
	public string UniqueID;
	public DateTime CreatedAt;
	public DateTime UpdatedAt;

	public StoredData(){
		this.UniqueID = Guid.NewGuid().ToString();
		this.CreatedAt = System.DateTime.Now;
	}

	public void UpdateData(){
		// UpdatedAt is only set when this is called; StoredJson does not stamp it.
		this.UpdatedAt = System.DateTime.Now;
	}
	public string StoredJson(){
		return JsonMapper.ToJson (this);
	}

	/// <summary>
	/// Deserializes into any StoredData subtype.
	/// </summary>
	public static T LoadJson<T>(string json) where T : StoredData{
		return JsonMapper.ToObject<T> (json);
	}
}

public class StoredUser : StoredData
{
	public int LOSTSAN;
	public int GainedItem;
	public int LoadCnt;
	public int HealCnt;
	public int CapturedCnt;
	/// <summary>
	/// A fresh save starts at full HP and at volume 100, matching the slider's maximum.
	/// </summary>
	public int HP = UserData.MAX_HP;
	public List<string> Items = new List<string>();
	public List<string> FlgList = new List<string>();
	public int SoundVolume = 100;
	public double PlayTime;
}
