using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The race events of one car tier, by kind.
/// </summary>
[Serializable]
public class TierEvents
{
	public CarSpecificEvents CarSpecificEvents { get; set; } = new CarSpecificEvents();
	public ManufacturerSpecificEvents ManufacturerSpecificEvents { get; set; } = new ManufacturerSpecificEvents();
	public RestrictionEvents RestrictionEvents { get; set; } = new RestrictionEvents();
	public LadderEvents LadderEvents { get; set; } = new LadderEvents();
	public CrewBattleEvents CrewBattleEvents { get; set; } = new CrewBattleEvents();
	public RaceEventGroup RelayEvents { get; set; } = new RaceEventGroup();

	[JsonIgnore]
	public eCarTier Tier { get; set; }

	public eCarTier GetCarTier()
	{
		return Tier;
	}

	public IEnumerable<RaceEventGroup> Groups
	{
		get { return new RaceEventGroup[] { CarSpecificEvents, ManufacturerSpecificEvents, RestrictionEvents, LadderEvents, CrewBattleEvents, RelayEvents }; }
	}

	public void Link(eCarTier tier)
	{
		Tier = tier;
		foreach (RaceEventGroup group in Groups)
		{
			group.Link(this);
		}
	}
}
