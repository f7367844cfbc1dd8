/*
 * A scene singleton that holds the player's StoredUser save together with per-session state such
 * as the enemy appear counter and the NamelessCultEye timer. Gameplay code changes the save
 * through these methods, and most of them write the whole record straight away through Save. Item
 * keys are constants, and ItemName maps each key to a display name for Japanese or any other
 * system language.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserData : Singleton<UserData> {
	/// <summary>
	/// Const
	/// </summary>
	[Header ("Const")]
	public const int MAX_HP = 3;

	public const int MAX_ITEM_POS = 4;

	public const string ITEM_FIRSTAID = "Firstaid";
	public const string ITEM_STATUE = "Statue";
	public const string ITEM_REDWATER = "RedWater";
	public const string ITEM_KEY1 = "Key1";
	public const string ITEM_KEY2 = "Key2";
	public const string ITEM_KEY3 = "Key3";
	public const string ITEM_SHOVEL = "Shovel";
	public const string ITEM_MEMO1 = "Memo1";
	public const string ITEM_MEMO2 = "Memo2";
	public const string ITEM_NAMELESS = "Nameless";
	public const string ITEM_EIBON = "Eibon";
	public const string ITEM_WORM = "Worm";
	public const string ITEM_BOX = "Box";

	/// <summary>
	/// Data
	/// </summary>
	[Header ("Data")]
	public StoredUser SaveData;

	/// <summary>
	/// Session-only fields below are not part of SaveData and are not written by Save.
	/// </summary>
	public bool Loaded;

	public int EnemyAppearRate;

	public float NamelessCultEye;

	public bool LoseYourSound;

	public float SanCheck;

	static Dictionary<string, int> itemPosmap;

	/// <summary>
	/// Hides the base accessor and casts the lazily created singleton to UserData.
	/// </summary>
	new public static UserData Instance {
		get {
			return mInstance as UserData;
		}
		set {
			mInstance = value;
		}
	}

	void Start(){
		// Start replaces any SaveData assigned before it runs with a fresh record.
		SaveData = new StoredUser();
	}

	void Update(){
		// Counts down in seconds; it can end slightly below zero and then stops.
		if (NamelessCultEye > 0) {
			NamelessCultEye -= Time.deltaTime;
		}
	}

	public void Save(){
		// Serializes the whole SaveData to JSON and writes it through ES2 with encryption, using
		// GameController's key and password constants.
		ES2.Save (LitJson.JsonMapper.ToJson(SaveData), GameController.USER_SAVE_DATA + "?encrypt=true&password=" + GameController.USER_SAVE_PASS);
	}

	public void DeleteSave(){
		ES2.Delete (GameController.USER_SAVE_DATA);
	}

	public void CapturedByServant(){
		Damaged (1);
		SaveData.LOSTSAN++;
	}

	public void Damaged(int val){
		// There is no lower bound, so HP can go to zero or below.
		SaveData.HP -= val;
		Save ();
	}

	public void Healed(int val){
		SaveData.HP += val;
		// The value is clamped to MAX_HP; for example, HP 2 healed by 5 becomes 3.
		if (SaveData.HP > MAX_HP) {
			SaveData.HP = MAX_HP;
		}
		Save ();
	}

	public void GainSAN(int val){
		SaveData.LOSTSAN += val;
		Save ();
	}

	public void RecoverSAN(){
		SaveData.LOSTSAN = 0;
		Save ();
	}

	public bool AppearCheck(int val){
		// Counts calls and fires every val-th one: with val 3, calls one and two return false, and
		// the third returns true and resets the count. A val of 1 or less fires every time.
		EnemyAppearRate++;
		if (EnemyAppearRate >= val) {
			EnemyAppearRate = 0;
			return true;
		}
		return false;
	}

	public bool CanGainItem(){
		return SaveData.Items.Count < MAX_ITEM_POS;
	}

	/// <summary>
	/// The four-item limit is not checked here; CanGainItem is the separate check.
	/// </summary>
	public void AddNewItem(string key){
		SaveData.Items.Add (key);
		SaveData.GainedItem++;
		AddFlg (key);
		Save ();
	}

	public void AddFlg(string key){
		// FlgList keeps each key once, and Save runs only when a new flag is added.
		if (!SaveData.FlgList.Contains (key)) {
			SaveData.FlgList.Add (key);
			Save ();
		}
	}

	public void RemoveItem(string key){
		// List.Remove drops only the first matching entry, and Save runs even if the key is
		// absent.
		SaveData.Items.Remove (key);
		Save ();
	}

	public bool AlreadyHasItem(string key){
		if (SaveData.Items == null) {
			return false;
		}
		return SaveData.Items.Contains (key);
	}

	public string ItemName(string key){
		switch (key) {
			case UserData.ITEM_KEY1:
				return Application.systemLanguage == SystemLanguage.Japanese ? "門の鍵" : "Gate Key";
			case UserData.ITEM_KEY2:
				return Application.systemLanguage == SystemLanguage.Japanese ? "湖の鍵" : "Lake Key";
			case UserData.ITEM_KEY3:
				return Application.systemLanguage == SystemLanguage.Japanese ? "裏門の鍵" : "West Key";
			case UserData.ITEM_FIRSTAID:
				return Application.systemLanguage == SystemLanguage.Japanese ? "回復キット" : UserData.ITEM_FIRSTAID;
			case UserData.ITEM_STATUE:
				return Application.systemLanguage == SystemLanguage.Japanese ? "奇妙な像" : "Eldrich Statue";
			case UserData.ITEM_REDWATER:
				return Application.systemLanguage == SystemLanguage.Japanese ? "赤い水" : "Red Water";
			case UserData.ITEM_MEMO1:
				return Application.systemLanguage == SystemLanguage.Japanese ? "メモ1" : UserData.ITEM_MEMO1;
			case UserData.ITEM_MEMO2:
				return Application.systemLanguage == SystemLanguage.Japanese ? "メモ2" : UserData.ITEM_MEMO2;
			case UserData.ITEM_SHOVEL:
				return Application.systemLanguage == SystemLanguage.Japanese ? "シャベル" : UserData.ITEM_SHOVEL;
			case UserData.ITEM_NAMELESS:
				return Application.systemLanguage == SystemLanguage.Japanese ? "黒の書" : "Nameless Cult";
			case UserData.ITEM_EIBON:
				return Application.systemLanguage == SystemLanguage.Japanese ? "象牙の書" : "Book of Eibon";
			case UserData.ITEM_WORM:
				return Application.systemLanguage == SystemLanguage.Japanese ? "虫の書" : "the Secret Of Worm";
			case UserData.ITEM_BOX:
				return Application.systemLanguage == SystemLanguage.Japanese ? "箱" : UserData.ITEM_BOX;
			default:
				// Keys not listed above get an empty name.
				return string.Empty;
		}
	}
}
