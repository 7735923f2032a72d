/// <summary>
/// Overrides the eligibility check to accept every game state.
/// </summary>
public class AlwaysEligibleDummyEligibilityRequirements : EligibilityRequirements
{
	public override bool IsEligible(IGameState gameState)
	{
		return true;
	}
}
