/// <summary>
/// Multiplayer's availability.
/// </summary>
public static class MultiplayerUtils
{
	/// <summary>
	/// Set to switch multiplayer off.
	/// </summary>
	public static bool DisableMultiplayer;

	/// <summary>
	/// Multiplayer opens once the tier 1 boss challenge is finished.
	/// </summary>
	public static bool IsMultiplayerUnlocked()
	{
		return BoostNitrous.TierBossChallengeFinished(eCarTier.TIER_1);
	}
}
