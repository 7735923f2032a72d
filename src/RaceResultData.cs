/// <summary>
/// One racer's result in a race.
/// </summary>
public class RaceResultData
{
	public bool IsWinner { get; set; }
}
