using UnityEngine;

/// <summary>
/// GameObject extension methods that hand on to GOHelper.
/// </summary>
public static class GameObjectExtensions {

	public static void RemoveAllChildren(this GameObject target){
		GOHelper.RemoveAllChildren (target);
	}
}
