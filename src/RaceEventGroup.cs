using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// A group of race events, such as a tier's ladder or its crew battle.
/// </summary>
[Serializable]
public class RaceEventGroup
{
	public List<RaceEventData> RaceEvents { get; set; } = new List<RaceEventData>();

	[JsonIgnore]
	public TierEvents Tier { get; set; }

	public int NumOfEvents()
	{
		return RaceEvents.Count;
	}

	public int NumEventsComplete()
	{
		return RaceEvents.Count(raceEvent => raceEvent.IsCompleted());
	}

	public TierEvents GetTierEvents()
	{
		return Tier;
	}

	public void Link(TierEvents tier)
	{
		Tier = tier;
		RaceEvents.ForEach(raceEvent => raceEvent.Group = this);
	}
}
