using System;

/// <summary>
/// The levels of a world-tour sequence last shown, raced and won; -1 for none.
/// </summary>
[Serializable]
public class WorldTourSequenceProgress
{
	public int LastShownLevel { get; set; } = -1;
	public int LastRacedLevel { get; set; } = -1;
	public int LastWonLevel { get; set; } = -1;
}
