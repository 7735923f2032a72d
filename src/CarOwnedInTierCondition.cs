/// <summary>
/// Passes if any owned car has a base tier equal to the details tier.
/// </summary>
public class CarOwnedInTierCondition : EligibilityConditionBase {

    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details) {
        foreach (CarGarageInstance car in PlayerProfileManager.Instance.ActiveProfile.CarsOwned) {            
            if (car.GetBaseCarTier == details.TierEnum){
                return true;
            }
        }
        // Also reached when the profile owns no cars.
        return false;
    }
}
