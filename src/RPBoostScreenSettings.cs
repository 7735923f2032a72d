using System;

/// <summary>
/// How the RP boost screen shows a car's bonus.
/// </summary>
[Serializable]
public class RPBoostScreenSettings
{
	/// <summary>
	/// Bonuses sharing a description are shown as one row; empty for a bonus shown on its own.
	/// </summary>
	public string GroupDescription { get; set; } = string.Empty;

	/// <summary>
	/// The bonus is listed only while it is awarded.
	/// </summary>
	public bool HiddenUnlessActive { get; set; }
}
