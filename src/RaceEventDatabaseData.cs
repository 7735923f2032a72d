/*
 * Keeps the career's events in five fixed tier slots, looked up by eCarTier value; Link hands each
 * tier its eCarTier by position.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The career's race events, tier by tier.
/// </summary>
[Serializable]
public class RaceEventDatabaseData
{
	public TierEvents Tier1 { get; set; } = new TierEvents();
	public TierEvents Tier2 { get; set; } = new TierEvents();
	public TierEvents Tier3 { get; set; } = new TierEvents();
	public TierEvents Tier4 { get; set; } = new TierEvents();
	public TierEvents Tier5 { get; set; } = new TierEvents();

	public List<TierEvents> Tiers
	{
		// A new list on each call, so changing the list leaves the tiers themselves untouched.
		get { return new List<TierEvents> { Tier1, Tier2, Tier3, Tier4, Tier5 }; }
	}

	public TierEvents GetTierEvents(eCarTier tier)
	{
		return Tiers[(int)tier];
	}

	public void Link()
	{
		for (int i = 0; i < Tiers.Count; i++)
		{
			Tiers[i].Link((eCarTier)i);
		}
	}
}
