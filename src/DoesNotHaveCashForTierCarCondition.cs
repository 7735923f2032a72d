/// <summary>
/// Passes when the active profile's cash is below the cheapest cash price of any car in the details
/// tier.
/// </summary>
public class DoesNotHaveCashForTierCarCondition : EligibilityConditionBase
{  
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        int lowestCashValue = CarDatabase.Instance.GetLowestCashPriceInTier(details.TierEnum);
        // The comparison is strict: with a lowest price of 5000, cash of 4999 passes but exactly
        // 5000 does not.
        if (PlayerProfileManager.Instance.ActiveProfile.GetCurrentCash() < lowestCashValue)
        {
            return true;
        }
        else
        {
            return false;
        }
    }    
}
