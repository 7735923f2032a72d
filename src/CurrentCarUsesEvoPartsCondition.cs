/*
 * Passes exactly when the game state says the current car uses evo parts.
 */
using DataSerialization;

public class CurrentCarUsesEvoPartsCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        return gameState.CurrentCarUsesEvoParts();
    }
}
