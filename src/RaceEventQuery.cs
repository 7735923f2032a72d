using System.Linq;

/// <summary>
/// Questions about the career's race events against the player's progress.
/// </summary>
public class RaceEventQuery
{
	public static RaceEventQuery Instance { get; private set; }

	public RaceEventQuery()
	{
		Instance = this;
	}

	/// <summary>
	/// The tier's first crew battle event, or its first one not yet completed when onlyUncompleted
	/// is set; null when there is none.
	/// </summary>
	public RaceEventData GetCrewBattleEvent(TierEvents tierEvents, bool onlyUncompleted)
	{
		return tierEvents.CrewBattleEvents.RaceEvents.FirstOrDefault(raceEvent => !onlyUncompleted || !raceEvent.IsCompleted());
	}

	/// <summary>
	/// Tier 1 is open from the start; each later tier opens when the boss challenge of the tier
	/// before it is finished.
	/// </summary>
	public eCarTier getHighestUnlockedClass()
	{
		eCarTier highest = eCarTier.TIER_1;
		while (highest < eCarTier.TIER_5 && BoostNitrous.TierBossChallengeFinished(highest))
		{
			highest++;
		}
		return highest;
	}
}
