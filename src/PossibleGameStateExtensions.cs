/*
 * Extends a possible game state so that Initialise passes down to each condition, and IsEligible
 * needs every condition to pass, stopping at the first failure; an empty list is eligible.
 */
using DataSerialization;

public static class PossibleGameStateExtensions {
   
    public static void Initialise(this EligibilityRequirements.PossibleGameState pgs)
    {
        pgs.Conditions.ForEach((condition) => condition.Initialise());
    }

    public static bool IsEligible(this EligibilityRequirements.PossibleGameState pgs, IGameState gameState)
    {
        foreach (EligibilityCondition condition in pgs.Conditions)
        {
            if (!condition.IsValid(gameState))
                return false;
        }
        return true;
    }

}
