/// <summary>
/// The garage's car selection.
/// </summary>
public class CarSelectScreen : CSRScreen
{
	/// <summary>
	/// The car the screen opens on next.
	/// </summary>
	public static string OnLoadCar;

	public override ScreenID ID
	{
		get { return ScreenID.CarSelect; }
	}
}
