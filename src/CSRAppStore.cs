/// <summary>
/// The app stores the game is built for.
/// </summary>
public enum CSRAppStore
{
	GooglePlay,
	AppleAppStore,
	Amazon,
}
