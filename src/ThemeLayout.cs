using System;
using System.Collections.Generic;

/// <summary>
/// A world-tour theme as the theme data describes it.
/// </summary>
[Serializable]
public class ThemeLayout
{
	public string ID { get; set; }
	public List<PinSequence> Sequences { get; set; } = new List<PinSequence>();

	public PinSequence GetSequence(string sequenceID)
	{
		return Sequences.Find(sequence => sequence.ID == sequenceID);
	}
}
