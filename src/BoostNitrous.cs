/// <summary>
/// Answers about the tiers' boss challenges.
/// </summary>
public static class BoostNitrous
{
	/// <summary>
	/// A tier's boss challenge, its crew battle, is finished once every crew battle event of the
	/// tier is completed.
	/// </summary>
	public static bool TierBossChallengeFinished(eCarTier tier)
	{
		TierEvents tierEvents = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.GetTierEvents(tier);
		return RaceEventQuery.Instance.GetCrewBattleEvent(tierEvents, true) == null;
	}
}
