/// <summary>
/// Counts how many of the event IDs listed in details.StringValues the active profile has marked as
/// animation-completed under the current theme, then checks that count against the details range.
/// An empty list gives zero, and a repeated ID is counted once per listing.
/// </summary>
public class AreAnimationsCompletedCondition : EligibilityConditionBase
{
    protected override bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details)
    {
        string themeId = TierXManager.Instance.ThemeDescriptor.ID;
        int countOfAnimationsCompleted = 0;
        foreach (string key in details.StringValues)
        {
            if (PlayerProfileManager.Instance.ActiveProfile.IsAnimationCompletedForWorldTourEventID(themeId, key))
            {
                countOfAnimationsCompleted++;
            }
        }
        // Example: with three IDs listed and two completed, the count is 2, so the range must
        // admit 2.
        return IsInRange(countOfAnimationsCompleted, details);
    }

    protected override string HumanReadableValidConditionString(EligibilityConditionDetails details)
    {
        return "The number of animations (" + string.Join(", ", details.StringValues.ToArray()) + ") complete is " + this.HumanReadableRange(details);
    }
}
