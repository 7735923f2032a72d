using System.Collections.Generic;

/// <summary>
/// Loads the video-for-reward configurations.
/// </summary>
public class AdDatabase : ConfigurationAssetLoader
{
	private List<VideoForRewardConfiguration> videoForRewards = new List<VideoForRewardConfiguration>();

	public AdDatabase() : base(CSRAssetTypes.configuration_file, "AdConfiguration")
	{
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		videoForRewards = JsonConverter.DeserializeObject<List<VideoForRewardConfiguration>>(assetDataString);
	}

	public VideoForRewardConfiguration GetConfiguration(VideoForRewardConfiguration.eRewardID rewardID)
	{
		return videoForRewards.Find(config => config.RewardID == rewardID);
	}
}
