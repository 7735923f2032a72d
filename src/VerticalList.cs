using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of items placed one under another from the list's origin, centred between its x limits
/// and as wide as they allow. The fades hide items passing under the list's top and bottom edges.
/// </summary>
public class VerticalList : MonoBehaviour
{
	public SpriteRoot TopFade;
	public SpriteRoot BottomFade;

	private readonly List<ListItem> items = new List<ListItem>();
	private float minX;
	private float maxX;

	public int NumItems
	{
		get { return items.Count; }
	}

	public void SetXLimits(float min, float max)
	{
		minX = min;
		maxX = max;
	}

	public ListItem GetItem(int index)
	{
		return items[index];
	}

	public void AddItem(ListItem item)
	{
		items.Add(item);
	}

	/// <summary>
	/// Places the items once all have been added.
	/// </summary>
	public void MarkAllItemsAdded()
	{
		float y = 0f;
		foreach (ListItem item in items)
		{
			item.transform.localPosition = new Vector3((minX + maxX) / 2f, y, 0f);
			item.Width = maxX - minX;
			y -= item.Height;
		}
	}

	/// <summary>
	/// Destroys the items.
	/// </summary>
	public void Clear()
	{
		foreach (ListItem item in items)
		{
			Destroy(item.gameObject);
		}
		items.Clear();
	}
}
