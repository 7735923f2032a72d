/*
 * Passes when any sequence name in the details' string values is both complete and the current
 * world tour sequence under the details' theme. Each name is tested by building a temporary
 * possible game state with those two conditions and reusing its every-condition-must-pass check.
 */
using DataSerialization;

public class HasJustFinishedWorldTourSequenceCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        foreach (string worldTourSequenceString in details.StringValues)
        {
            // Fresh details are built for each name so that each condition sees one string value
            // while keeping the original theme.
            EligibilityRequirements.PossibleGameState possibleGameState = new EligibilityRequirements.PossibleGameState()
            {
                Conditions = new System.Collections.Generic.List<EligibilityCondition>()
                {
                    new EligibilityCondition
                    {
                        Type = "WorldTourSequenceComplete",
                        Details = new EligibilityConditionDetails
                        {
                            StringValue = worldTourSequenceString,
                            ThemeID = details.ThemeID,
                        }
                    },
                    new EligibilityCondition{
                        Type = "CurrentWorldTourSequence",
                        Details = new EligibilityConditionDetails
                        {
                            StringValue = worldTourSequenceString,
                            ThemeID = details.ThemeID,
                        }
                    }
                }
            };

            // The first matching name returns true, and an empty string value list returns false.
            if (possibleGameState.IsEligible(gameState))
            {
                return true;
            }
        }
        return false;
    }
}
