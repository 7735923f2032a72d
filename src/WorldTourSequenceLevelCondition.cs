/// <summary>
/// Reads the last shown level of the named sequence in the resolved theme and range-checks it.
/// </summary>
public class WorldTourSequenceLevelCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		string themeID = WorldTourThemeID(gameState, details);
		int sequenceLevel = gameState.LastShownEventSequenceLevel(themeID, details.StringValue);
		return IsInRange(sequenceLevel, details);
	}
}
