/*
 * True when the named runtime kill switch is set; unloaded or absent switches give false.
 */
using DataSerialization;

public class RuntimeKillswitchEnabledCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        return GameDatabase.Instance.KillSwitches.IsSwitchedOffAtRuntime(details.StringValue);
    }
}
