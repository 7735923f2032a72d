/// <summary>
/// Passes when the active profile's current cash falls within the details range.
/// </summary>
public class CashAmountCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        int currentCash = PlayerProfileManager.Instance.ActiveProfile.GetCurrentCash();
        return IsInRange(currentCash, details);
    }
}
