/// <summary>
/// The loading screen, with the black cover that hides the screen while a scene loads.
/// </summary>
public class LoadingScreenManager
{
	public static LoadingScreenManager Instance { get; private set; }

	public bool ScreenBlackout { get; set; }

	public LoadingScreenManager()
	{
		Instance = this;
	}

	public void DisableScreenBlackout()
	{
		ScreenBlackout = false;
	}
}
