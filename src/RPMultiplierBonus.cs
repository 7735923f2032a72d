using System;

/// <summary>
/// The car a car-specific RP bonus is for, and how the RP boost screen shows it.
/// </summary>
[Serializable]
public class RPMultiplierBonus
{
	public string CarDBKey { get; set; }
	public RPBoostScreenSettings RPBoostScreenSettings { get; set; } = new RPBoostScreenSettings();
}
