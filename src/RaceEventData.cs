using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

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

	private static readonly Color[] TierColours =
	{
		new Color(0.2f, 0.7f, 0.2f, 1f), new Color(0.2f, 0.5f, 0.9f, 1f), new Color(0.6f, 0.3f, 0.8f, 1f),
		new Color(0.9f, 0.5f, 0.1f, 1f), new Color(0.8f, 0.1f, 0.1f, 1f),
	};

	/// <summary>
	/// The car the player races in this event, by its key, such as a relay's leg; null when the
	/// player picks.
	/// </summary>
	public string HumanCar { get; set; }

	/// <summary>
	/// The performance index of the opponent's car.
	/// </summary>
	public int AICarPPIndex { get; set; }

	/// <summary>
	/// A relay raced against one opponent throughout, where its legs otherwise face one each.
	/// </summary>
	public bool SwitchBackRace { get; set; }

	/// <summary>
	/// A relay raced again and again for its rewards, or one whose legs are drawn at random.
	/// </summary>
	public bool GrindRelay { get; set; }
	public bool RandomRelay { get; set; }

	public string GetHumanCar()
	{
		return HumanCar;
	}

	public bool IsGrindRelay()
	{
		return GrindRelay;
	}

	public bool IsRandomRelay()
	{
		return RandomRelay;
	}

	/// <summary>
	/// The colour of the class of the player's car.
	/// </summary>
	public Color GetHumanTierColor()
	{
		return TierColours[(int)CarDatabase.Instance.GetCar(HumanCar).BaseCarTier];
	}
}
