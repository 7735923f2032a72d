using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The race-your-friends rewards: one is due for each car whose star rose above the star last
/// rewarded for it.
/// </summary>
public class FriendsRewardManager
{
	public static FriendsRewardManager Instance { get; private set; }

	public FriendsRewardManager()
	{
		Instance = this;
	}

	public bool HasToGiveRewards()
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		return profile.BestCarTimes.Keys.Any(carDBKey => StarsManager.GetMyStarForCar(carDBKey) > profile.FriendsStarsRewarded.GetValueOrDefault(carDBKey));
	}
}
