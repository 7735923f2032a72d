/// <summary>
/// Reads how many times rewards were received from the care package named by details.StringValue
/// and range-checks that count.
/// </summary>
public class CarePackageRewardsReceivedCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        string containerName = details.StringValue;
        int numberOfTimesOpened = GameDatabase.Instance.CarePackages.ReceivedRewardCount(containerName);
		return IsInRange(numberOfTimesOpened, details);
    }
}
