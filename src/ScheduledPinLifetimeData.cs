using System;

/// <summary>
/// When the pins of a lifetime group were first shown and last raced, counted in races won since
/// the theme's schedule state changed; -1 for never.
/// </summary>
[Serializable]
public class ScheduledPinLifetimeData
{
	public int RaceCountFirstShownAt { get; set; } = -1;
	public int RaceCountLastRacedAt { get; set; } = -1;
}
