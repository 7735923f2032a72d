using System;
using System.Linq;

/// <summary>
/// The leaderboard statuses of one kind of event among the server's unfinished active ones.
/// </summary>
public class SeasonServerEventList
{
	private readonly Func<int, bool> isOfList;

	public SeasonServerEventList(Func<int, bool> isOfList)
	{
		this.isOfList = isOfList;
	}

	/// <summary>
	/// The status of the newest (highest) event ID; null when none is active.
	/// </summary>
	public RtwLeaderboardStatusItem GetMostRecentActiveStatus()
	{
		return SeasonServerDatabase.Instance.GetUnfinishedActiveLeaderboardStatuses().OfType<RtwLeaderboardStatusItem>()
			.Where(status => isOfList(status.event_id)).OrderBy(status => status.event_id).LastOrDefault();
	}

	/// <summary>
	/// -1 when none is active.
	/// </summary>
	public int GetMostRecentActiveEventID()
	{
		RtwLeaderboardStatusItem status = GetMostRecentActiveStatus();
		return status == null ? -1 : status.event_id;
	}
}
