using System;

/// <summary>
/// A multiplayer event.
/// </summary>
[Serializable]
public class MultiplayerEventMetadata : IEventMetadata
{
	public int ID { get; set; }
	public SeasonEventType EventType { get; set; }
	public string Icon { get; set; }
	public string Feature { get; set; }

	public void Initialise()
	{
	}

	public bool HasDependencies()
	{
		return !string.IsNullOrEmpty(Icon) || !string.IsNullOrEmpty(Feature);
	}
}
