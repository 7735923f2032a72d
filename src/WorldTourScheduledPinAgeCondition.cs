/// <summary>
/// Measures the pin's age as pin-schedule races won since it was first shown in the resolved theme,
/// then range-checks that age. A negative first-shown count means the pin was never shown, so its
/// age is zero. For example, 12 races won and first shown at 9 gives an age of 3.
/// </summary>
public class WorldTourScheduledPinAgeCondition : EligibilityConditionBase
{
	protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
	{
		string themeID = WorldTourThemeID(gameState, details);
		int pinScheduleRacesWonSinceStateChange = gameState.GetPinScheduleRacesWonSinceStateChange(themeID);
		ScheduledPinLifetimeData pinLifetimeData = gameState.GetPinLifetimeData(themeID, details.StringValue);
		int firstShownAt = pinLifetimeData.RaceCountFirstShownAt;
		if (firstShownAt < 0)
		{
			firstShownAt = pinScheduleRacesWonSinceStateChange;
		}
		int pinAge = pinScheduleRacesWonSinceStateChange - firstShownAt;
		return IsInRange(pinAge, details);
	}
}
