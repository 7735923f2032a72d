/// <summary>
/// The career map: the game mode and map pane it shows, and the tier selected on it.
/// </summary>
public class CareerModeMapScreen : CSRScreen
{
	public static eGameMode CurrentGameMode;
	public static int mapPaneSelected;

	public EventPane eventPane;

	private bool friendsPanelSetUp;

	/// <summary>
	/// The tier the map shows.
	/// </summary>
	public eCarTier SelectedTier { get; private set; }

	public override ScreenID ID
	{
		get { return ScreenID.CareerModeMap; }
	}

	/// <summary>
	/// Sets up the friends panel once per showing (each showing is a fresh copy), after the panel has cached itself on its Start.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (!friendsPanelSetUp && MapScreenCache.FriendsInviteScreenGO != null)
		{
			friendsPanelSetUp = true;
			MapScreenCache.FriendsInviteScreenGO.GetComponent<FriendsSignInScreen>().SetUp();
		}
	}

	public void OnTierSelected(eCarTier tier)
	{
		SelectedTier = tier;
	}
}
