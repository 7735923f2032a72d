/*
 * Checks whether the sequence named in StringValue is complete across the themes matching the
 * theme expression. AreMatchesValid combines the per-theme results using the configured match
 * requirement, and a text form describes the rule.
 */
using System.Collections.Generic;

public class WorldTourSequenceCompleteCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		List<string> themeIDs = WorldTourThemeIDs(gameState, details);
		return AreMatchesValid(themeIDs, SequenceComplete, gameState, details);
	}

	/// <summary>
	/// Per-theme test handed to AreMatchesValid; the theme argument varies while the sequence name
	/// stays fixed.
	/// </summary>
	private bool SequenceComplete(string theme, IGameState gameState, EligibilityConditionDetails details)
	{
		return gameState.IsSequenceComplete(theme, details.StringValue);
	}

	protected override string HumanReadableValidConditionString(EligibilityConditionDetails details)
	{
		return "The sequence " + details.StringValue + " is complete in " + details.MatchRequirmentEnum.ToString() + " of the themes which match the expression '" + details.ThemeID + "'";
	}
}
