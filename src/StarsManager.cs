using System.Linq;

/// <summary>
/// The race-your-friends stars: a car's star is the best one whose time the player's best time in
/// it beats or equals.
/// </summary>
public static class StarsManager
{
	/// <summary>
	/// NONE when the player has no time in the car.
	/// </summary>
	public static StarType GetMyStarForCar(string carDBKey)
	{
		float bestTime;
		if (!PlayerProfileManager.Instance.ActiveProfile.BestCarTimes.TryGetValue(carDBKey, out bestTime))
		{
			return StarType.NONE;
		}
		return CarDatabase.Instance.GetCar(carDBKey).StarTimes.Where(star => bestTime <= star.Value).Select(star => star.Key).DefaultIfEmpty(StarType.NONE).Max();
	}

	/// <summary>
	/// The time in seconds to beat for the star in the car.
	/// </summary>
	public static float GetStarTime(string carDBKey, StarType star)
	{
		return CarDatabase.Instance.GetCar(carDBKey).StarTimes[star];
	}

	/// <summary>
	/// The stars of every car, of any tier, that the player has a time in.
	/// </summary>
	public static StarStats GetStarStatsForAllTiers()
	{
		StarStats stats = new StarStats();
		foreach (string carDBKey in PlayerProfileManager.Instance.ActiveProfile.BestCarTimes.Keys)
		{
			stats.NumStars[GetMyStarForCar(carDBKey)]++;
		}
		return stats;
	}
}
