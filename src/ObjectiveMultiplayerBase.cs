/// <summary>
/// Base class to plumb in game specific logic to core objective classes
/// </summary>
public abstract class ObjectiveMultiplayerBase : Objective
{
    protected ObjectiveMultiplayerBase()
    {

    }

    /// <summary>
    /// Returns true once the tier 3 boss challenge is finished and the player is in the workshop or
    /// on the career map with a pane other than -1 selected; the first qualifying call also sets
    /// the override flag.
    /// </summary>
    public bool CheckDisableMultiplayerPostTier3( ScreenID currentScreen )
    {
        if ( PlayerProfileManager.Instance.ActiveProfile.GetBossChallengeState( eCarTier.TIER_3 ) == BossChallengeStateEnum.FINISHED )
        {
            if ( currentScreen == ScreenID.Workshop || 
                (currentScreen == ScreenID.CareerModeMap && CareerModeMapScreen.mapPaneSelected != -1  ) )
            {
                // The flag guard means the save and objective refresh run only on the first
                // qualifying call; later calls just return true.
                if ( !PlayerProfileManager.Instance.ActiveProfile.OverrideRTWObjectives )
                {
                    PlayerProfileManager.Instance.ActiveProfile.OverrideRTWObjectives = true;
                    PlayerProfileManager.Instance.RequestConvenientSaveActiveProfile();

                    // Runs after the flag is set, so the refresh reads the new value.
                    ObjectiveManager.Instance.UpdateCurrentObjective();
                }
                return true;
            }
        }
        return false;
    }

    public bool CheckDisableMultiplayerWorldTour( int paneIndex )
    {
        // Only pane index 5 with world tour unlocked qualifies; anything else returns false
        // without touching the profile.
        if ( paneIndex == 5 && GameDatabase.Instance.Career.IsWorldTourUnlocked() )
        {
            if ( !PlayerProfileManager.Instance.ActiveProfile.OverrideRTWObjectives )
            {
                PlayerProfileManager.Instance.ActiveProfile.OverrideRTWObjectives = true;
                PlayerProfileManager.Instance.RequestConvenientSaveActiveProfile();

                ObjectiveManager.Instance.UpdateCurrentObjective();
            }
            return true;
        }
        return false;
    }
}
