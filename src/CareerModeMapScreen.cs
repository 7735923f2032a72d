/// <summary>
/// The career map: the game mode and map pane it shows, and the tier selected on it.
/// </summary>
public class CareerModeMapScreen : CSRScreen
{
	public static eGameMode CurrentGameMode;
	public static int mapPaneSelected;

	public EventPane eventPane;

	/// <summary>
	/// The tier the map shows.
	/// </summary>
	public eCarTier SelectedTier { get; private set; }

	public override ScreenID ID
	{
		get { return ScreenID.CareerModeMap; }
	}

	public void OnTierSelected(eCarTier tier)
	{
		SelectedTier = tier;
	}
}
