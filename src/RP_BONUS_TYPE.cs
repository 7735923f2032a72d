/// <summary>
/// What earns an RP bonus.
/// </summary>
public enum RP_BONUS_TYPE
{
	CAR_SPECIFIC_BONUS,
	RP_BONUS_EVENT,
	VIDEOAD_BONUS,
	CARD_BONUS,
}
