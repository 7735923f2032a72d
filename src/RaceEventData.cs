using System;
using Newtonsoft.Json;

/// <summary>
/// One race event of the career.
/// </summary>
[Serializable]
public class RaceEventData
{
	public int EventID { get; set; }

	/// <summary>
	/// The group the event belongs to; Parent and Group are one.
	/// </summary>
	[JsonIgnore]
	public RaceEventGroup Group { get; set; }

	[JsonIgnore]
	public RaceEventGroup Parent
	{
		get { return Group; }
	}

	public bool IsCompleted()
	{
		return PlayerProfileManager.Instance.ActiveProfile.EventsCompleted.Contains(EventID);
	}
}
