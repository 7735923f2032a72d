/*
 * Passes when the game state reports the mechanic as active; details are unused.
 */
using DataSerialization;

public class IsMechanicActiveCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        return gameState.IsMechanicActive();
    }
}
