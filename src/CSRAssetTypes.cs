/// <summary>
/// The kinds of asset the game loads.
/// </summary>
public enum CSRAssetTypes
{
	configuration_file,
}
