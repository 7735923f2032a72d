using System;
using UnityEngine;

/// <summary>
/// A node whose children are made from assets named by ID.
/// </summary>
public class DataDrivenObject : MonoBehaviour
{
	public void DestroyChildren()
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// The asset's object goes under this node; no such asset ships here, so it is an empty
	/// placeholder named after the ID. onCreated, if given, receives it.
	/// </summary>
	public void CreateDataDrivenObjectFromAssetID(string assetID, Action<GameObject> onCreated)
	{
		GameObject created = new GameObject(assetID);
		created.transform.parent = transform;
		created.transform.localPosition = Vector3.zero;
		if (onCreated != null)
		{
			onCreated(created);
		}
	}
}
