/// <summary>
/// Loads and gives access to the legal configuration
/// </summary>
public class LegalDatabase
    : ConfigurationAssetLoader
{
    #region Public Properties

    /// <summary>
    /// Provides access to the raw configuration
    /// </summary>
    public LegalConfiguration Configuration
    {
        get;
        private set;
    }

    #endregion Public Properties

    #region Constructor/Destructor
//-------------------------------------------------------------------------------

    public LegalDatabase()
        : base(CSRAssetTypes.configuration_file, "LegalConfiguration")
    {
        // Stays null until the asset data arrives and is processed, so callers must check for null
        // before use.
        Configuration = null;
    }

	/// <summary>
	/// Runs when the loader delivers the text of the "LegalConfiguration" asset; each call replaces
	/// the previous configuration.
	/// </summary>
	protected override void ProcessEventAssetDataString(string assetDataString)
	{
        Configuration = JsonConverter.DeserializeObject<LegalConfiguration>(assetDataString);
	}

//-------------------------------------------------------------------------------
    #endregion Constructor/Destructor

}
