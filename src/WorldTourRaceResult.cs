using System;

/// <summary>
/// One world-tour race the player ran.
/// </summary>
[Serializable]
public class WorldTourRaceResult
{
	public string SequenceID { get; set; }
	public string LifetimeGroup { get; set; }
	public bool Won { get; set; }
}
