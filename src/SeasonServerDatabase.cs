using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The leaderboard statuses the game's server sends. No server is reached here: the lists stay
/// empty unless a caller hands statuses in.
/// </summary>
public class SeasonServerDatabase
{
	public static SeasonServerDatabase Instance { get; private set; }

	private readonly List<RtwEventInstance> pastStatuses = new List<RtwEventInstance>();
	private readonly List<RtwEventInstance> unfinishedActiveStatuses = new List<RtwEventInstance>();

	public SeasonServerDatabase()
	{
		Instance = this;
	}

	public List<RtwEventInstance> GetPastLeaderboardStatuses()
	{
		return pastStatuses;
	}

	public List<RtwEventInstance> GetUnfinishedActiveLeaderboardStatuses()
	{
		return unfinishedActiveStatuses;
	}

	public bool IsActiveEvent(int eventID)
	{
		return unfinishedActiveStatuses.Exists(status => status.event_id == eventID);
	}

	/// <summary>
	/// The newest (highest) leaderboard ID among the unfinished active statuses of seasons; -1 when
	/// no season is active.
	/// </summary>
	public int GetMostRecentActiveSeasonLeaderboardID()
	{
		List<RtwEventInstance> seasons = unfinishedActiveStatuses.FindAll(status => GameDatabase.Instance.Events.Seasons.ContainsEvent(status.event_id));
		return seasons.Count == 0 ? -1 : seasons.Max(status => status.leaderboard_id);
	}

	/// <summary>
	/// The statuses of multiplayer events.
	/// </summary>
	public SeasonServerEventList MultiplayerEvents { get; } = new SeasonServerEventList(id => GameDatabase.Instance.Events.MultiplayerEvents.ContainsEvent(id));
}
