using System;

/// <summary>
/// The career's configuration: its race events.
/// </summary>
[Serializable]
public class CareerConfiguration
{
	public RaceEventDatabaseData CareerRaceEvents { get; set; } = new RaceEventDatabaseData();
}
