using System.Linq;

/// <summary>
/// The relay race in progress, from the leg times the profile keeps.
/// </summary>
public static class RelayManager
{
	private static PlayerProfile Profile
	{
		get { return PlayerProfileManager.Instance.ActiveProfile; }
	}

	/// <summary>
	/// The player's total time over the legs run, less the opponents'; negative while ahead.
	/// </summary>
	public static float GetTimeDifference()
	{
		return Profile.RelayHumanTimes.Sum() - Profile.RelayAiTimes.Sum();
	}

	public static int GetRacesDone()
	{
		return Profile.RelayHumanTimes.Count;
	}
}
