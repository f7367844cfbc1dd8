/*
 * Lazily finds or creates the single scene component of type T and caches it in a static field. On
 * first access, one existing instance is adopted and renamed. If there are several, all are
 * destroyed and a new one is made. If there are none, a new GameObject is made and kept across
 * scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	private static T _mInstance;
	
	protected static Singleton<T> mInstance {
		//取得
		get {
			//_mInstanceにデータが格納されていない時
			if (!_mInstance) {
				//検索
				T[] findObjects = FindObjectsOfType (typeof(T)) as T[];
				
				
				//上記条件に合うヒエラルキー内のオブジェクトが1つだけだった場合
				if (findObjects.Length == 1) {
					//_mInstanceはfindObjects[0]と判断してfindObjects[0]を格納する
					_mInstance = findObjects [0];
					_mInstance.gameObject.name = typeof(T).Name;
					return _mInstance;
				}

				// Destruction is deferred, so the duplicates still exist while the replacement is
				// created below.
				if (findObjects.Length > 1) {
					// アタッチしているオブジェクトにエラー文はき出す
					Debug.LogError ("You have more than one " + typeof(T).Name +
						" in the scene. You only need 1, it's a singleton!");
					// アタッチしているオブジェクトを取得
					foreach (T t in findObjects)
						// 自身を削除
						Destroy (t.gameObject);
				}
				
				//ヒエラルキー内にオブジェクトが存在しなかった時は空のゲームオブジェクトを作成
				var singleton = new GameObject (typeof(T).Name, typeof(T));
				_mInstance = singleton.GetComponent<T> ();
				
				//空のゲームオブジェクトにそれぞれのクラスをアタッチして_mInstanceに格納
				
				
				//シーンを切り替えてもデストロイされないようにする
				DontDestroyOnLoad (singleton);
			}
			return _mInstance;
		}
		
		// The value is cast with as T, so a value that is not a T leaves null and the next get
		// searches the scene again.
		set{_mInstance = value as T;}
}
}
