/// <summary>
/// The kinds of event the events configuration holds.
/// </summary>
public enum SeasonEventType
{
	Season,
	Event,
	Overall,
}
