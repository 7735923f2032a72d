/// <summary>
/// The moments at which the game may ask the player to rate it.
/// </summary>
public enum RateTheAppTrigger
{
	TIERPROGRESS,
}
