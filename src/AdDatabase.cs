using System.Collections.Generic;

/// <summary>
/// Loads the ad configuration: the providers that serve each ad space, and the video-for-reward
/// configurations.
/// </summary>
public class AdDatabase : ConfigurationAssetLoader
{
	private class AdConfiguration
	{
		public Dictionary<AdManager.AdSpace, List<string>> AdSpaceProviders = new Dictionary<AdManager.AdSpace, List<string>>();
		public List<VideoForRewardConfiguration> VideoForRewards = new List<VideoForRewardConfiguration>();
	}

	private AdConfiguration configuration = new AdConfiguration();

	public AdDatabase() : base(CSRAssetTypes.configuration_file, "AdConfiguration")
	{
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		configuration = JsonConverter.DeserializeObject<AdConfiguration>(assetDataString);
	}

	public VideoForRewardConfiguration GetConfiguration(VideoForRewardConfiguration.eRewardID rewardID)
	{
		return configuration.VideoForRewards.Find(config => config.RewardID == rewardID);
	}

	/// <summary>
	/// Whether the configuration names the provider among those that serve the ad space.
	/// </summary>
	public bool ProviderServesAdSpace(string providerName, AdManager.AdSpace adSpace)
	{
		List<string> providerNames;
		return configuration.AdSpaceProviders.TryGetValue(adSpace, out providerNames) && providerNames.Contains(providerName);
	}
}
