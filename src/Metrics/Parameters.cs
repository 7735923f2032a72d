/*
 * Keys of the string parameters that may go with a Metrics event.
 */
namespace Metrics
{
	public enum Parameters
	{
		RTier,
		Title,
	}
}
