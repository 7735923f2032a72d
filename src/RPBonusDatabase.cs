/// <summary>
/// Loads the RP bonus configuration.
/// </summary>
public class RPBonusDatabase : ConfigurationAssetLoader
{
	/// <summary>
	/// Empty until data loads, so anything read before then finds no bonuses.
	/// </summary>
	public RPBonusConfiguration Configuration { get; private set; } = new RPBonusConfiguration();

	public RPBonusDatabase() : base(CSRAssetTypes.configuration_file, "RPBonusConfiguration")
	{
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		// Each load replaces the whole configuration rather than merging with earlier data.
		Configuration = JsonConverter.DeserializeObject<RPBonusConfiguration>(assetDataString);
	}
}
