using System;

/// <summary>
/// The server's leaderboard status of an active event.
/// </summary>
[Serializable]
public class RtwLeaderboardStatusItem : RtwEventInstance
{
}
