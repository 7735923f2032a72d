/// <summary>
/// How hard the opponents of the player's multiplayer event are.
/// </summary>
public static class DifficultyManager
{
	/// <summary>
	/// A new event starts the player on its easiest opponents.
	/// </summary>
	public static void OnNewEventStarted()
	{
		PlayerProfileManager.Instance.ActiveProfile.EventDifficultyLevel = 0;
	}
}
