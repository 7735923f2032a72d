/// <summary>
/// Plays a reward's video and gives the reward when the video has been watched.
/// </summary>
public class VideoForRewardsManager
{
	public static VideoForRewardsManager Instance { get; private set; }

	public VideoForRewardsManager()
	{
		Instance = this;
	}

	public void StartFlow(VideoForRewardConfiguration.eRewardID rewardID)
	{
		VideoForRewardConfiguration config = GameDatabase.Instance.Ad.GetConfiguration(rewardID);
		CSRAdManager.Instance.ShowAdvert(config.GetAdSpace(), args =>
		{
			if (args.Result == AdFinishedEventArgs.Status.Succeeded)
			{
				Award(config);
			}
		});
	}

	/// <summary>
	/// The player has watched the day's allowance of the reward's videos.
	/// </summary>
	public bool VideoAdCapHit(VideoForRewardConfiguration.eRewardID rewardID)
	{
		return ViewsToday(rewardID) >= GameDatabase.Instance.Ad.GetConfiguration(rewardID).DailyCap;
	}

	public static int GetRewardAmount(VideoForRewardConfiguration config)
	{
		return config.RewardAmount;
	}

	private static int ViewsToday(VideoForRewardConfiguration.eRewardID rewardID)
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		int views;
		return profile.VideoForRewardDay == CSRDateTime.Now.Date && profile.VideoForRewardViews.TryGetValue(rewardID, out views) ? views : 0;
	}

	/// <summary>
	/// Counts the view and starts the video's RP boost, running for the reward's minutes.
	/// </summary>
	private static void Award(VideoForRewardConfiguration config)
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		int views = ViewsToday(config.RewardID);
		if (profile.VideoForRewardDay != CSRDateTime.Now.Date)
		{
			profile.VideoForRewardViews.Clear();
			profile.VideoForRewardDay = CSRDateTime.Now.Date;
		}
		profile.VideoForRewardViews[config.RewardID] = views + 1;
		profile.VideoForRPBonusEndTime = CSRDateTime.UtcNow.AddMinutes(GetRewardAmount(config));
		PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
	}
}
