/// <summary>
/// What the events database keeps of every event.
/// </summary>
public interface IEventMetadata
{
	int ID { get; set; }
	SeasonEventType EventType { get; set; }

	/// <summary>
	/// Whether the event needs assets beyond its data.
	/// </summary>
	bool HasDependencies();
}
