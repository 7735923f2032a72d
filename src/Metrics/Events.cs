namespace Metrics
{
	public enum Events
	{
		WorldTourTutorial,
	}
}
