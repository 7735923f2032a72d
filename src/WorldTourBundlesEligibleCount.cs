/*
 * Passes when the number of currently eligible offer packs from the game database satisfies the
 * base class IsInRange test for the details.
 */
using DataSerialization;

public class WorldTourBundlesEligibleCount : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        int worldTourBundlesEligibleCount = GameDatabase.Instance.OfferPacks.GetEligibleOfferPacks().Count;
        return IsInRange(worldTourBundlesEligibleCount, details);
    }
}
