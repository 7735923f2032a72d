/// <summary>
/// Passes exactly when the game state reports that a super nitrous event can be offered; the
/// details are ignored.
/// </summary>
public class CanOfferSuperNitrousCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        return gameState.CanOfferSuperNitrous;
    }

    protected override string HumanReadableValidConditionString(EligibilityConditionDetails details)
    {
        return "The game is at a point where it can offer a super nitrous event";
    }
}
