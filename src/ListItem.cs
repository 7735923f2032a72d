using System;
using UnityEngine;

/// <summary>
/// An item of a VerticalList, which places it and sets its width.
/// </summary>
public class ListItem : MonoBehaviour
{
	public float Width;
	public float Height = 1f;

	public event Action<ListItem> Tap;

	/// <summary>
	/// The player taps the item.
	/// </summary>
	public void OnTap()
	{
		if (Tap != null)
		{
			Tap(this);
		}
	}
}
