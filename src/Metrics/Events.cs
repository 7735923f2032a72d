/*
 * Analytics event kinds that Metrics.Log records, each with optional string parameters.
 */
namespace Metrics
{
	public enum Events
	{
		WorldTourTutorial,
		RestrictionNewCarPopup,
		RestrictionNewCarCancel,
		RestrictionNewCarConfirm,
		RestrictionSwitchCarPopup,
		RestrictionSwitchCarCancel,
		RestrictionSwitchCarConfirm,
	}
}
