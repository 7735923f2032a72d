/*
 * Passes when the relay manager's current time difference satisfies the base class IsInRange test
 * for the details.
 */
using DataSerialization;

public class CurrentRelayRaceTimeDifferenceCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        float diff = RelayManager.GetTimeDifference();
        return IsInRange(diff, details);
    }
}
