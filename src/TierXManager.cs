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

	private readonly PinScheduler pinSchedule = new PinScheduler();

	/// <summary>
	/// The schedule of the theme's pins; null until a theme is entered.
	/// </summary>
	public PinScheduler PinSchedule
	{
		get { return CurrentThemeName == null ? null : pinSchedule; }
	}

	/// <summary>
	/// The debug menu's difficulty deltas, and whether they override the themes'.
	/// </summary>
	public DifficultyDeltas OverriddenDifficultyDeltas { get; private set; } = new DifficultyDeltas();
	public bool OverrideDifficultyDeltas { get; set; }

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

	/// <summary>
	/// The world tour is open once the career unlocks it and there are tour themes to play.
	/// </summary>
	public bool IsWorldTourAvailable()
	{
		return themes.Any(theme => !theme.IsOverview) && GameDatabase.Instance.Career.IsWorldTourUnlocked();
	}

	public bool IsOverviewThemeActive()
	{
		ThemeLayout theme = ThemeDescriptor;
		return theme != null && theme.IsOverview;
	}

	/// <summary>
	/// Finds the scene in the themes' data, the current theme's first.
	/// </summary>
	public bool GetNarrativeScene(string sceneID, out NarrativeScene scene)
	{
		scene = themes.OrderBy(theme => theme.ID != CurrentThemeName)
			.SelectMany(theme => theme.NarrativeScenes)
			.FirstOrDefault(narrative => narrative.ID == sceneID);
		return scene != null;
	}

	/// <summary>
	/// Enters the theme, as the world-tour map does when the player picks it; an unknown theme
	/// changes nothing.
	/// </summary>
	public void SetupTheme(string themeID)
	{
		if (GetTheme(themeID) == null)
		{
			return;
		}
		CurrentThemeName = themeID;
		RefreshThemeMap();
		ObjectiveManager.Instance.OnWorldTourThemeSetupComplete();
	}

	/// <summary>
	/// Puts each sequence's next pin of the current theme on the map, recording it as shown.
	/// </summary>
	public void RefreshThemeMap()
	{
		ThemeLayout theme = ThemeDescriptor;
		if (theme == null)
		{
			return;
		}
		WorldTourThemeProgress progress = PlayerProfileManager.Instance.ActiveProfile.GetWorldTourProgress(theme.ID);
		foreach (PinSequence sequence in theme.Sequences)
		{
			ScheduledPin pin = PinSchedule.GetCurrentPinInSequence(new GameStateFacade(), sequence.ID);
			if (pin == null)
			{
				continue;
			}
			progress.GetSequence(sequence.ID).LastShownLevel = pin.Level;
			if (pin.LifetimeGroup != null && progress.GetPinLifetime(pin.LifetimeGroup).RaceCountFirstShownAt < 0)
			{
				progress.GetPinLifetime(pin.LifetimeGroup).RaceCountFirstShownAt = progress.RacesWonSinceStateChange;
			}
		}
	}

	public ThemeLayout GetTheme(string themeID)
	{
		return themes.Find(theme => theme.ID == themeID);
	}
}
