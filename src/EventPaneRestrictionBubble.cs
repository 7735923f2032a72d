using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bubble listing what an event asks of the player, one line per restriction.
/// </summary>
public class EventPaneRestrictionBubble : MonoBehaviour
{
	public SpriteText Message;

	private readonly List<string> lines = new List<string>();

	/// <summary>
	/// The restriction's icon is art and is not drawn here.
	/// </summary>
	public void AddRestriction(string text, string textureName, bool unmet)
	{
		lines.Add(text);
	}

	/// <summary>
	/// Shows the restrictions added since it was last shown.
	/// </summary>
	public void ShowRestrictionBubbleMessage()
	{
		Message.Text = string.Join("\n", lines);
		lines.Clear();
		gameObject.SetActive(true);
	}
}
