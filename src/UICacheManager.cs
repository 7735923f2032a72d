using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Hands out copies of the UI's prefabs by path.
/// </summary>
public class UICacheManager
{
	public static UICacheManager Instance { get; private set; }

	public UICacheManager()
	{
		Instance = this;
	}

	/// <summary>
	/// No UI prefab ships with this build: the item is a blank placeholder object carrying the
	/// component its path names ("ListItems/BoostListItem" gives a BoostListItem).
	/// </summary>
	public GameObject GetItem(string path, bool active)
	{
		string name = Path.GetFileName(path);
		GameObject item = new GameObject(name);
		item.SetActive(active);
		item.AddComponent(Type.GetType(name));
		return item;
	}
}
