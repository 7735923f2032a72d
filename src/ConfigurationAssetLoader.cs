using UnityEngine;

/// <summary>
/// Loads one configuration asset by its ID and hands its text to the subclass.
/// </summary>
public abstract class ConfigurationAssetLoader
{
	private readonly CSRAssetTypes assetType;
	private readonly string assetID;

	protected ConfigurationAssetLoader(CSRAssetTypes assetType, string assetID)
	{
		this.assetType = assetType;
		this.assetID = assetID;
	}

	/// <summary>
	/// Reads the shipped asset; a missing asset leaves the loader as it was.
	/// </summary>
	public void Load()
	{
		TextAsset asset = Resources.Load<TextAsset>(assetID);
		if (asset == null)
		{
			Debug.LogError("Missing " + assetType + " asset: " + assetID);
			return;
		}
		ProcessAsset(asset.text);
	}

	/// <summary>
	/// Takes the text of the asset as delivered.
	/// </summary>
	public void ProcessAsset(string assetDataString)
	{
		ProcessEventAssetDataString(assetDataString);
	}

	protected abstract void ProcessEventAssetDataString(string assetDataString);
}
