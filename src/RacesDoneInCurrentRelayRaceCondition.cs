/*
 * Passes when the relay manager's count of races done satisfies the base class IsInRange test for
 * the details.
 */
using DataSerialization;

public class RacesDoneInCurrentRelayRaceCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        int racesDone = RelayManager.GetRacesDone();
        return IsInRange(racesDone, details);
    }
}
