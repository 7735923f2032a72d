using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The world tour: its themes from the shipped theme data, and the theme the player is in.
/// </summary>
public class TierXManager : ConfigurationAssetLoader
{
	public static TierXManager Instance { get; private set; }

	private List<ThemeLayout> themes = new List<ThemeLayout>();

	/// <summary>
	/// The ID of the theme the player is in; null outside the world tour.
	/// </summary>
	public string CurrentThemeName { get; set; }

	public PinScheduler PinSchedule { get; private set; } = new PinScheduler();

	public TierXManager() : base(CSRAssetTypes.configuration_file, "WorldTourThemes")
	{
		Instance = this;
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		themes = JsonConverter.DeserializeObject<List<ThemeLayout>>(assetDataString);
		themes.ForEach(theme => theme.Sequences.ForEach(sequence => sequence.Link()));
	}

	/// <summary>
	/// The current theme's layout; null when no theme is current.
	/// </summary>
	public ThemeLayout ThemeDescriptor
	{
		get { return GetTheme(CurrentThemeName); }
	}

	public IEnumerable<string> ThemeIDs
	{
		get { return themes.Select(theme => theme.ID); }
	}

	public ThemeLayout GetTheme(string themeID)
	{
		return themes.Find(theme => theme.ID == themeID);
	}
}
