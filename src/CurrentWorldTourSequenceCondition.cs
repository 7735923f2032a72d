/// <summary>
/// Passes when the current world tour sequence ID equals details.StringValue, compared exactly and
/// case-sensitively.
/// </summary>
public class CurrentWorldTourSequenceCondition : EligibilityConditionBase
{

    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        return gameState.CurrentWorldTourSequenceID == details.StringValue;
    }
}
