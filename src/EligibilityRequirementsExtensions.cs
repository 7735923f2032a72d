/*
 * Extends eligibility requirements so that Initialise passes down to each possible game state, and
 * IsEligible treats those states as alternatives, passing as soon as any one is eligible.
 */
using DataSerialization;

public static class EligibilityRequirementsExtensions 
{

    public static void Initialise(this EligibilityRequirements er)
    {
        er.PossibleGameStates.ForEach((state) => state.Initialise());
    }

    public static bool IsEligible(this EligibilityRequirements er, IGameState gameState)
    {
        foreach (EligibilityRequirements.PossibleGameState state in er.PossibleGameStates)
        {
            if (state.IsEligible(gameState))
            {
                return true;
            }
        }
        return false;
    }
}
