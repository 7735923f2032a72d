/// <summary>
/// Racing friends: the car won for the stars earned against them.
/// </summary>
public class FriendsDatabase : ConfigurationAssetLoader
{
	/// <summary>
	/// Reads the car reward and the stars it needs from the asset's text once Load or ProcessAsset
	/// passes it in; until then, both getters answer null and 0.
	/// </summary>
	private string carReward;
	private int starsForCarReward;

	public FriendsDatabase() : base(CSRAssetTypes.configuration_file, "FriendsConfiguration")
	{
	}

	/// <summary>
	/// Each call overwrites both values with the newest text's.
	/// </summary>
	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		JsonDict configuration = new JsonDict();
		configuration.Read(assetDataString);
		carReward = configuration.GetString("CarReward");
		starsForCarReward = configuration.GetInt("StarsForCarReward");
	}

	public string CarRewardForNStars()
	{
		return carReward;
	}

	public int NumStarsForCarReward()
	{
		return starsForCarReward;
	}
}
