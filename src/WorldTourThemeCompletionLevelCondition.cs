/*
 * Takes the highest completion level among the matching themes and range-checks it. The
 * description names the current theme or the theme expression.
 */
using System.Collections.Generic;

public class WorldTourThemeCompletionLevelCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		List<string> themeIDs = WorldTourThemeIDs(gameState, details);
		// Defaults to 0 when nothing matches, unlike the -1 used by the sequence level conditions.
		int completionLevel = 0;
		if (themeIDs.Count > 0)
		{
			// The completion level is cast to int so the maximum can be range-checked.
			completionLevel = themeIDs.MaxValue((string themeID) => (int)gameState.GetWorldTourThemeCompletionLevel(themeID));
		}
		return IsInRange(completionLevel, details);
	}

	protected override string HumanReadableValidConditionString(EligibilityConditionDetails details)
	{
		if (string.IsNullOrEmpty(details.ThemeID))
		{
			return "In the current theme the theme completion level is " + HumanReadableRange(details);
		}
		return "In " + details.MatchRequirmentEnum.ToString() + " of the themes which match the expression '" + details.ThemeID + "' the max theme completion level is " + HumanReadableRange(details);
	}
}
