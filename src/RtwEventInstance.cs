using System;

/// <summary>
/// An event's leaderboard status as the game's server sends it.
/// </summary>
[Serializable]
public class RtwEventInstance
{
	public int event_id;
	public int leaderboard_id;
}
