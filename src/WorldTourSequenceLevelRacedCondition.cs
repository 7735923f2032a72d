/*
 * Takes the highest last-raced level of the named sequence over every matching theme and
 * range-checks it. The description names either the current theme or the theme expression.
 */
using System.Collections.Generic;

public class WorldTourSequenceLevelRacedCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		List<string> themeIDs = WorldTourThemeIDs(gameState, details);
		// With no matching theme, -1 is tested against the range instead.
		int lastRacedLevel = -1;
		if (themeIDs.Count > 0)
		{
			lastRacedLevel = themeIDs.MaxValue((string t) => gameState.LastRacedEventSequenceLevel(t, details.StringValue));
		}
		return IsInRange(lastRacedLevel, details);
	}

	protected override string HumanReadableValidConditionString(EligibilityConditionDetails details)
	{
		// With no theme expression the description speaks of the current theme.
		if (string.IsNullOrEmpty(details.ThemeID))
		{
			return "The sequence " + details.StringValue + " in the current theme has the last level raced " + HumanReadableRange(details);
		}
		return "The sequence " + details.StringValue + " in " + details.MatchRequirmentEnum.ToString() + " of the themes which match the expression '" + details.ThemeID + "' has the last max level raced " + HumanReadableRange(details);
	}
}
