using System;

/// <summary>
/// A multiplayer season, or the overall standings.
/// </summary>
[Serializable]
public class SeasonEventMetadata : IEventMetadata
{
	public int ID { get; set; }
	public SeasonEventType EventType { get; set; }
	public int SeasonDisplayNumber { get; set; }
	public string SeasonCarImageBundle { get; set; }

	public bool HasDependencies()
	{
		return !string.IsNullOrEmpty(SeasonCarImageBundle);
	}
}
