using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The event pane's bubble listing an event's restrictions, each with its text and icon, marked
/// when unmet.
/// </summary>
public class EventPaneRestrictionBubble : MonoBehaviour
{
	public class Restriction
	{
		public string Text;
		public string TextureName;
		public bool Unmet;
	}

	public SpriteText Message;

	public readonly List<Restriction> Restrictions = new List<Restriction>();

	public void AddRestriction(string text, string textureName, bool unmet)
	{
		Restrictions.Add(new Restriction { Text = text, TextureName = textureName, Unmet = unmet });
	}

	/// <summary>
	/// Shows the restrictions added since it was last shown, one line each; their icons are art
	/// and are not drawn here.
	/// </summary>
	public void ShowRestrictionBubbleMessage()
	{
		Message.Text = string.Join("\n", Restrictions.ConvertAll(restriction => restriction.Text));
		Restrictions.Clear();
		gameObject.SetActive(true);
	}
}
