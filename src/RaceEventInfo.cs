/// <summary>
/// The race event the player is about to race or has just raced.
/// </summary>
public class RaceEventInfo
{
	public static RaceEventInfo Instance { get; private set; }

	public RaceEventData CurrentEvent { get; private set; }

	public RaceEventInfo()
	{
		Instance = this;
	}

	/// <summary>
	/// Makes the event the current one and tells the objectives it was selected. The tier the race
	/// counts in and the flag ask for nothing more here.
	/// </summary>
	public void PopulateFromRaceEvent(RaceEventData raceEvent, eCarTier tier, bool flag)
	{
		CurrentEvent = raceEvent;
		ObjectiveManager.Instance.OnEventSelected(raceEvent);
	}
}
