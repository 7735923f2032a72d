/// <summary>
/// Overrides the eligibility check to reject every game state.
/// </summary>
public class NeverEligibleDummyEligibilityRequirements : EligibilityRequirements
{
	public override bool IsEligible(IGameState gameState)
	{
		return false;
	}
}
