/*
 * Runs the pre-world-tour jump, then completes tier 5 as well, and clears and recomputes
 * objectives again so they reflect that extra completion.
 */
using UnityEngine;


public class FancyDebugButtonJumpToWorldTour : FancyDebugButtonJumpToLastEventBeforeWorldTour
{
    public override string GetButtonText()
    {
        return "Jump To World Tour Intro";
    }
    public override void OnPressed()
    {
        base.OnPressed();

        CompleteTier(eCarTier.TIER_5, true);

        PlayerProfileManager.Instance.ActiveProfile.ObjectivesCompleted.Clear();
        ObjectiveManager.Instance.FindCompletedObjectives();
    }
}
