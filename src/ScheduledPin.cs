using System;
using Newtonsoft.Json;

/// <summary>
/// One event pin of a world-tour sequence.
/// </summary>
[Serializable]
public class ScheduledPin
{
	public string ID { get; set; }
	public string EventType { get; set; }

	/// <summary>
	/// The pins that share a lifetime group share their first-shown and last-raced counts.
	/// </summary>
	public string LifetimeGroup { get; set; }

	[JsonIgnore]
	public PinSequence ParentSequence { get; set; }

	/// <summary>
	/// The pin's place in its sequence, from 0.
	/// </summary>
	[JsonIgnore]
	public int Level { get; set; }
}
