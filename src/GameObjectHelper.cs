using UnityEngine;

public static class GameObjectHelper
{
	/// <summary>
	/// A copy of the prefab under the parent, keeping the prefab's local position and scale; answers
	/// the copy's component of the type.
	/// </summary>
	public static T InstantiatePrefab<T>(GameObject prefab, GameObject parent) where T : Component
	{
		GameObject instance = Object.Instantiate(prefab);
		instance.transform.parent = parent.transform;
		return instance.GetComponent<T>();
	}
}
