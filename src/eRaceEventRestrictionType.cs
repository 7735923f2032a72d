/// <summary>
/// What a race event restricts.
/// </summary>
public enum eRaceEventRestrictionType
{
	CASH_MORE_THAN,
	CASH_LESS_THAN,
	HAS_EXTENDED_GAS_TANK,
	CAR_MODEL,
}
