/// <summary>
/// The versus screen before a race, and the kind of race it is for.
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
}
