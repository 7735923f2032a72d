using System;
using System.Collections.Generic;

/// <summary>
/// The RP bonuses on offer, and the multiplier of the bonus a video earns.
/// </summary>
[Serializable]
public class RPBonusConfiguration
{
	public float VideoAdMultiplier { get; set; }
	public List<RPBonus> Bonuses { get; set; } = new List<RPBonus>();
}
