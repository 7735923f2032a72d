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
		return PlayerProfileManager.Instance.ActiveProfile.GetBossChallengeState(tier) == BossChallengeStateEnum.FINISHED;
	}
}
