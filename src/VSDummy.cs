/// <summary>
/// The versus screen that sets the player against the opponent before a race, and the kind of
/// race it is for.
/// </summary>
public class VSDummy : CSRScreen
{
	public enum eVSMode
	{
		Multiplayer,
		International,
	}

	public static eVSMode VSMode;

	public override ScreenID ID
	{
		get { return ScreenID.VS; }
	}

	/// <summary>
	/// Starts the race of the current event in the mode given; the first argument asks for nothing
	/// more here.
	/// </summary>
	public static void BeginRace(object unknownFirst, eVSMode mode)
	{
		VSMode = mode;
		CSRScreenManager.Instance.PushScreen(ScreenID.VS);
	}

	/// <summary>
	/// A race needs the player to have a car of their own selected.
	/// </summary>
	public static bool PreRaceConditionsMet(eVSMode mode)
	{
		return PlayerProfileManager.Instance.ActiveProfile.GetCurrentCar() != null;
	}
}
