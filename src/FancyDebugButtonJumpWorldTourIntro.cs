/*
 * Runs the world tour jump, then marks the world tour intro as seen and recomputes objectives once
 * more so they account for that flag.
 */
using UnityEngine;


public class FancyDebugButtonJumpWorldTourIntro : FancyDebugButtonJumpToWorldTour
{
    public override string GetButtonText()
    {
        return "Jump To Post World Tour Intro";
    }
    public override void OnPressed()
    {
        base.OnPressed();

        PlayerProfileManager.Instance.ActiveProfile.HasSeenWorldTourIntro = true;

        PlayerProfileManager.Instance.ActiveProfile.ObjectivesCompleted.Clear();
        ObjectiveManager.Instance.FindCompletedObjectives();
    }
}
