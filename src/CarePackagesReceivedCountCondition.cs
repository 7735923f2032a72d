/// <summary>
/// Range-checks the total received count for the care package container named by
/// details.StringValue.
/// </summary>
public class CarePackagesReceivedCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		string containerName = details.StringValue;
		int totalReceivedCount = GameDatabase.Instance.CarePackages.TotalReceivedCount(containerName);
		return IsInRange(totalReceivedCount, details);
	}
}
