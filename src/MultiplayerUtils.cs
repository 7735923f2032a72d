using UnityEngine;

/// <summary>
/// Multiplayer's availability, and what its screens share.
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

	/// <summary>
	/// The colour of multiplayer's screens.
	/// </summary>
	public static Color GetMultiplayerColor()
	{
		return new Color(0f, 0.6f, 1f, 1f);
	}
}
