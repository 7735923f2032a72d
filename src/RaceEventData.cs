using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// One race event of the career.
/// </summary>
[Serializable]
public class RaceEventData
{
	public int EventID { get; set; }

	/// <summary>
	/// The group the event belongs to; Parent and Group are one.
	/// </summary>
	[JsonIgnore]
	public RaceEventGroup Group { get; set; }

	[JsonIgnore]
	public RaceEventGroup Parent
	{
		get { return Group; }
	}

	public List<RaceEventRestriction> Restrictions { get; set; } = new List<RaceEventRestriction>();

	/// <summary>
	/// The car the player races in this event, such as a relay's leg; null when the player picks.
	/// </summary>
	public string HumanCar { get; set; }

	public string GetHumanCar()
	{
		return HumanCar;
	}

	/// <summary>
	/// A tier's boss races are its crew battle.
	/// </summary>
	public bool IsBossRace()
	{
		return Group == Group.GetTierEvents().CrewBattleEvents;
	}

	/// <summary>
	/// The boss race's place in the crew battle, from 0.
	/// </summary>
	public int BossRaceIndex()
	{
		return Group.RaceEvents.IndexOf(this);
	}

	/// <summary>
	/// TRUE when the stock car meets every restriction.
	/// </summary>
	public RaceEventRestriction.RestrictionMet DoesMeetRestrictions(CarInfo car)
	{
		return Restrictions.All(restriction => restriction.DoesMeetRestrictionNaive(car) == RaceEventRestriction.RestrictionMet.TRUE) ? RaceEventRestriction.RestrictionMet.TRUE : RaceEventRestriction.RestrictionMet.FALSE;
	}

	public bool IsCompleted()
	{
		return PlayerProfileManager.Instance.ActiveProfile.EventsCompleted.Contains(EventID);
	}
}
