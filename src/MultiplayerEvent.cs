/// <summary>
/// A multiplayer event as the game follows it: the live one the server reports, or the one saved to
/// the player's profile, which stays after it ends.
/// </summary>
public class MultiplayerEvent
{
	private readonly int eventID;

	private MultiplayerEvent(int eventID)
	{
		this.eventID = eventID;
	}

	private static PlayerProfile Profile
	{
		get { return PlayerProfileManager.Instance.ActiveProfile; }
	}

	/// <summary>
	/// The server's most recent active multiplayer event; its Data is null when none is active.
	/// </summary>
	public static MultiplayerEvent Actual
	{
		get { return new MultiplayerEvent(SeasonServerDatabase.Instance.MultiplayerEvents.GetMostRecentActiveEventID()); }
	}

	public static MultiplayerEvent Saved
	{
		get { return new MultiplayerEvent(Profile.MultiplayerEventID); }
	}

	public MultiplayerEventMetadata Data
	{
		get { return GameDatabase.Instance.Events.MultiplayerEvents.GetEvent(eventID); }
	}

	/// <summary>
	/// Saves this event as the player's, unless it is no known event (the saved one then stays); a new
	/// event is not entered yet.
	/// </summary>
	public void SaveToProfile()
	{
		if (Data == null || Profile.MultiplayerEventID == eventID)
		{
			return;
		}
		Profile.MultiplayerEventID = eventID;
		Profile.MultiplayerEventEntered = false;
	}

	public bool HasBeenEntered()
	{
		return Profile.MultiplayerEventID == eventID && Profile.MultiplayerEventEntered;
	}

	public void SetEntered()
	{
		if (Profile.MultiplayerEventID == eventID)
		{
			Profile.MultiplayerEventEntered = true;
		}
	}
}
