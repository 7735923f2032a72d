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

	/// <summary>
	/// The overview theme shows every theme rather than one tour.
	/// </summary>
	public bool IsOverview { get; set; }

	public ObjectiveDecoratorData ObjectiveDecorator { get; set; } = new ObjectiveDecoratorData();
	public DifficultyDeltas DifficultyDeltas { get; set; } = new DifficultyDeltas();
	public List<NarrativeScene> NarrativeScenes { get; set; } = new List<NarrativeScene>();

	/// <summary>
	/// The theme's layout and tint.
	/// </summary>
	public DataSerialization.ThemeOptionLayoutDetails LayoutDetails { get; set; } = new DataSerialization.ThemeOptionLayoutDetails();

	public PinSequence GetSequence(string sequenceID)
	{
		return Sequences.Find(sequence => sequence.ID == sequenceID);
	}
}
