using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One restriction of a race event: the player's cash above or below an amount, an extended gas
/// tank, or one of the listed car models.
/// </summary>
[Serializable]
public class RaceEventRestriction
{
	/// <summary>
	/// UNKNOWN answers a question that does not apply to the restriction.
	/// </summary>
	public enum RestrictionMet
	{
		TRUE,
		FALSE,
		UNKNOWN,
	}

	public eRaceEventRestrictionType RestrictionType { get; set; }
	public int Cash { get; set; }
	public List<string> CarModels { get; set; } = new List<string>();

	private bool IsMetBy(string carDBKey)
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		switch (RestrictionType)
		{
		case eRaceEventRestrictionType.CASH_MORE_THAN:
			return profile.GetCurrentCash() > Cash;
		case eRaceEventRestrictionType.CASH_LESS_THAN:
			return profile.GetCurrentCash() < Cash;
		case eRaceEventRestrictionType.HAS_EXTENDED_GAS_TANK:
			return profile.HasUpgradedFuelTank;
		default:
			return CarModels.Contains(carDBKey);
		}
	}

	private static RestrictionMet Met(bool met)
	{
		return met ? RestrictionMet.TRUE : RestrictionMet.FALSE;
	}

	/// <summary>
	/// Whether the player's cash meets a cash restriction; UNKNOWN for the other restrictions.
	/// </summary>
	public RestrictionMet CanMeetCashRestrictionNaive()
	{
		bool isCash = RestrictionType == eRaceEventRestrictionType.CASH_MORE_THAN || RestrictionType == eRaceEventRestrictionType.CASH_LESS_THAN;
		return isCash ? Met(IsMetBy(null)) : RestrictionMet.UNKNOWN;
	}

	/// <summary>
	/// Against the stock car, whatever is fitted to it.
	/// </summary>
	public RestrictionMet DoesMeetRestrictionNaive(CarInfo car)
	{
		return Met(IsMetBy(car.Key));
	}

	public bool DoesMeetRestriction(CarPhysicsSetup physicsSetup)
	{
		return IsMetBy(physicsSetup.CarDBKey);
	}

	public List<string> GetCarModels()
	{
		return CarModels;
	}

	/// <summary>
	/// The prefix, then the restriction's text with its amount or car names.
	/// </summary>
	public string ToString(CarPhysicsSetup physicsSetup, string prefix)
	{
		string value = RestrictionType == eRaceEventRestrictionType.CAR_MODEL
			? string.Join(", ", CarModels.Select(CarDatabase.Instance.GetCarNiceName))
			: CurrencyUtils.GetColouredCashString(Cash);
		return prefix + string.Format(LocalisationManager.Translate("TEXT_RACE_EVENT_RESTRICTION_TYPE_" + RestrictionType), value);
	}

	public string GetTextureName()
	{
		switch (RestrictionType)
		{
		case eRaceEventRestrictionType.HAS_EXTENDED_GAS_TANK:
			return "map_restriction_fuel";
		case eRaceEventRestrictionType.CAR_MODEL:
			return "map_restriction_car";
		default:
			return "map_restriction_cash";
		}
	}
}
