/// <summary>
/// Counts how many of the listed sequences are complete in the single resolved theme and
/// range-checks that count. For example, three listed sequences with two complete gives a count of
/// 2. The text form lists the sequences and the range.
/// </summary>
public class WorldTourSequenceCompleteCountCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		int completeCount = 0;
		string themeID = WorldTourThemeID(gameState, details);
		foreach (string stringValue in details.StringValues)
		{
			if (gameState.IsSequenceComplete(themeID, stringValue))
			{
				completeCount++;
			}
		}
		return IsInRange(completeCount, details);
	}

	protected override string HumanReadableValidConditionString(EligibilityConditionDetails details)
	{
		return "In " + HumanReadableThemeID(details) + " the number of sequences (" + string.Join(", ", details.StringValues.ToArray()) + ") complete is " + HumanReadableRange(details);
	}
}
