/// <summary>
/// Introduces World Tour through a one-off popup once the player's profile allows it. While World
/// Tour is available, each change to the Workshop or Home screen asks PopUpManager to show a big
/// popup, with different text and artwork per screen. Confirming it opens the crew progression
/// screen with a prepared back history and sets it up with the World Tour intro narrative scene.
/// Only after that succeeds does it mark the profile as having seen the intro, save, and complete
/// the objective. CompletionState reads that same profile flag.
/// </summary>
public class ObjectiveIntroduceWorldTour : Objective
{
    public const int ObjectiveID = 15000;
    /// <summary>
    /// Key for the narrative scene fetched from TierXManager on confirm; if no scene matches it,
    /// the intro is never marked as seen.
    /// </summary>
    const string worldTourIntroNarrativeSceneID = "worldtour_intro";

    public ObjectiveIntroduceWorldTour()
    {
    }

    public override int UID()
    {
        return ObjectiveID;
    }

    public override eObjectiveState CompletionState()
    {
        if (PlayerProfileManager.Instance.ActiveProfile.HasSeenWorldTourIntro)
            return eObjectiveState.Complete;
        else
            return eObjectiveState.NotComplete;
    }

    public override void ScreenHasChanged(ScreenID newScreen)
    {
        // Until World Tour is available no popup is requested, and screens other than Workshop and
        // Home never request one.
        if (!TierXManager.Instance.IsWorldTourAvailable())
            return;

        if (newScreen == ScreenID.Workshop)
        {
            PopUpManager.Instance.TryShowPopUp(WorkshopScreenWorldTourPopUp(), PopUpManager.ePriority.Objective, null);
        }
        else if (newScreen == ScreenID.Home)
        {
            PopUpManager.Instance.TryShowPopUp(HomeScreenWorldTourPopUp(), PopUpManager.ePriority.Objective, null);
        }
    }

    PopUp WorkshopScreenWorldTourPopUp()
    {
        return new PopUp
        {
            Title = "TEXT_POPUPS_WT_FIRSTANNOUNCE_TITLE",
            BodyText = "TEXT_POPUPS_WT_FIRSTANNOUNCE",
            IsBig = true,
            ConfirmAction = PopupConfirmedAction,
            ConfirmText = "TEXT_BUTTON_OK",
            BundledGraphicPath = PopUpManager.Instance.graphics_raceOfficialPrefab,
            ImageCaption = "TEXT_NAME_RACE_OFFICIAL",
        };
    }

    /// <summary>
    /// Differs from the Workshop popup only in body text and the agent graphic and caption; both
    /// confirm into the same action.
    /// </summary>
    PopUp HomeScreenWorldTourPopUp()
    {
        return new PopUp
        {
            Title = "TEXT_POPUPS_WT_FIRSTANNOUNCE_TITLE",
            BodyText = "TEXT_POPUPS_WT_COUNTRYANNOUNCE_ITALY_PLAYNOW",
            IsBig = true,
            ConfirmAction = PopupConfirmedAction,
            ConfirmText = "TEXT_BUTTON_OK",
            BundledGraphicPath = PopUpManager.Instance.graphics_agentPrefab,
            ImageCaption = "TEXT_NAME_AGENT",
        };
    }

    void PopupConfirmedAction()
    {
        // Set up a history of screens to preserve the back button behaviour

        ScreenID[] fakedHistory;
        ScreenID originalScreen = CSRScreenManager.Instance.CurrentScreen;

        // The history depends on where the popup was confirmed; from Home it holds Workshop then
        // CareerModeMap, so backing out of the crew screen steps through those screens.
        switch (originalScreen)
        {
            case ScreenID.Home:
                fakedHistory = new ScreenID[] { ScreenID.Workshop, ScreenID.CareerModeMap };
                break;
            case ScreenID.Workshop:
                fakedHistory = new ScreenID[] { ScreenID.CareerModeMap };
                break;
            case ScreenID.CareerModeMap: // shouldn't re-push, but nonetheless
            default:
                // Any other screen, CareerModeMap included, gets an empty history.
                fakedHistory = new ScreenID[0];
                break;
        }

        CareerModeMapScreen.mapPaneSelected = 5;

        // Handle the nav stuff
        CSRScreenManager.Instance.PushScreenWithFakedHistory(ScreenID.CrewProgression, fakedHistory);
        // Applies the push now so ActiveCSRScreen below reflects the crew screen rather than the
        // previous one.
        CSRScreenManager.Instance.UpdateImmediately();

        // Returning here leaves the flag unset, so the popup can be offered again on a later
        // screen change.
        if (CSRScreenManager.Instance.ActiveCSRScreen as CrewProgressionScreen == null)
            return;

        var crewScreen = CSRScreenManager.Instance.ActiveCSRScreen as CrewProgressionScreen;

        // Configure the screen
        NarrativeScene worldTourIntroScene;
        if (!TierXManager.Instance.GetNarrativeScene(worldTourIntroNarrativeSceneID, out worldTourIntroScene))
            return;

        crewScreen.SetupForNarrativeScene(worldTourIntroScene);

        // Important - make sure the WT crew screen doesn't pop up again and confuse the player
        PlayerProfileManager.Instance.ActiveProfile.HasSeenWorldTourIntro = true;
        // The save follows the flag change so the seen state is stored right away.
        PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
        ObjectiveCompleted();
    }

    public override string Description() {
        return LocalisationManager.Translate("TEXT_OBJECTIVE_INTRODUCE_UNLOCKED_WORLDTOUR");
    }
}
