using System;
using System.Collections.Generic;

/// <summary>
/// A world-tour sequence: pins raced one after the other.
/// </summary>
[Serializable]
public class PinSequence
{
	public string ID { get; set; }
	public List<ScheduledPin> Pins { get; set; } = new List<ScheduledPin>();

	public void Link()
	{
		for (int i = 0; i < Pins.Count; i++)
		{
			Pins[i].ParentSequence = this;
			Pins[i].Level = i;
		}
	}
}
