using System;
using UnityEngine;

/// <summary>
/// A row of the RP boost screen: the bonus's icon, type, reason and multiplier, in its colours.
/// </summary>
public class BoostListItem : ListItem
{
	/// <summary>
	/// Null for a row that stands for no bonus.
	/// </summary>
	public RPBonus Bonus { get; private set; }
	public RP_BONUS_TYPE IconType { get; private set; }
	public string TypeText { get; private set; }
	public string ReasonText { get; private set; }
	public float Multiplier { get; private set; }
	public Color Colour { get; private set; }
	public Color TextColour { get; private set; }

	/// <summary>
	/// The part of the item's height inside the list's visible band.
	/// </summary>
	public float VisibleHeight { get; private set; }

	/// <summary>
	/// The reason is the bonus's group, or the car a single car's bonus is for.
	/// </summary>
	public void Populate(RPBonus bonus)
	{
		Bonus = bonus;
		RP_BONUS_TYPE type = bonus.GetBoostType();
		string reason = string.Empty;
		if (bonus.MultiplierBonus != null)
		{
			reason = bonus.MultiplierBonus.RPBoostScreenSettings.GroupDescription;
			if (string.IsNullOrEmpty(reason))
			{
				reason = CarDatabase.Instance.GetCar(bonus.MultiplierBonus.CarDBKey).LongName;
			}
		}
		Populate(type, LocalisationManager.Translate("TEXT_RPBOOST_" + type.ToString().Replace("_", string.Empty)), LocalisationManager.Translate(reason), bonus.Multiplier);
	}

	public void Populate(RP_BONUS_TYPE iconType, string type, string reason, float multiplier)
	{
		IconType = iconType;
		TypeText = type;
		ReasonText = reason;
		Multiplier = multiplier;
	}

	/// <summary>
	/// Clips the item to the band between the list's top and bottom.
	/// </summary>
	public void UpdateSize(Vector3 listTop, Vector3 listBottom)
	{
		float top = Math.Min(transform.position.y, listTop.y);
		float bottom = Math.Max(transform.position.y - Height, listBottom.y);
		VisibleHeight = Math.Max(0f, top - bottom);
	}

	public void SetColor(Color colour)
	{
		Colour = colour;
	}

	public void SetTextAndIconColors(Color colour)
	{
		TextColour = colour;
	}
}
