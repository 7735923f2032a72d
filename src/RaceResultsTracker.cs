/// <summary>
/// The results of the last race; before any race, a result that is no win.
/// </summary>
public static class RaceResultsTracker
{
	public static RaceResultData You { get; set; } = new RaceResultData();
}
