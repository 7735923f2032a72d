using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The player's progress through one world-tour theme.
/// </summary>
[Serializable]
public class WorldTourThemeProgress
{
	public ThemeCompletionLevel CompletionLevel { get; set; }
	public Dictionary<string, WorldTourSequenceProgress> Sequences { get; set; } = new Dictionary<string, WorldTourSequenceProgress>();
	public Dictionary<string, ScheduledPinLifetimeData> PinLifetimes { get; set; } = new Dictionary<string, ScheduledPinLifetimeData>();

	/// <summary>
	/// Races won in the theme since its pin schedule last changed state.
	/// </summary>
	public int RacesWonSinceStateChange { get; set; }

	public List<WorldTourRaceResult> RaceResults { get; set; } = new List<WorldTourRaceResult>();

	/// <summary>
	/// The sequence of the pin last raced; null before any race.
	/// </summary>
	[JsonIgnore]
	public string CurrentSequenceID
	{
		get { return RaceResults.Count == 0 ? null : RaceResults[RaceResults.Count - 1].SequenceID; }
	}

	public WorldTourSequenceProgress GetSequence(string sequenceID)
	{
		return Sequences.GetOrCreate(sequenceID);
	}

	public ScheduledPinLifetimeData GetPinLifetime(string lifetimeGroup)
	{
		return PinLifetimes.GetOrCreate(lifetimeGroup);
	}
}
