/*
 * Decorator for a world tour theme objective that counts as complete once the data's completion
 * requirements pass. It reacts to event selection and theme setup by raising the current theme's
 * completion level and saving the profile. Function data is fetched by hook name from the theme
 * descriptor's decorator data, not from this instance's data field. On theme setup it either
 * queues a popup, whose confirm action may raise the level later, or pushes the crew progression
 * screen with an intro narrative scene. It returns true when either is shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logic;
using NewsSystem;

public class WorldTourThemeObjectiveBeatWorldTourDecorator : ObjectiveDecoratorBase
{
    public WorldTourThemeObjectiveBeatWorldTourDecorator() :base()
    {}

    public override eObjectiveState CompletionState()
    {
        if (data.CompletionRequirements.IsEligible(gs))
            return eObjectiveState.Complete;
        
        return eObjectiveState.NotComplete;
    }

    public override void ScreenHasChanged(ScreenID newScreen)
    {}

    public override void OnEventSelected(RaceEventData eventData)
    {
        // Nothing happens when there is no "OnEventSelected" entry or its execution requirements
        // fail; otherwise the level rises, and the profile is saved at once, when the increase
        // requirements pass.
        ObjectiveDecoratorFunctionData funcData = TierXManager.Instance.ThemeDescriptor.ObjectiveDecorator.GetObjectiveFunctionsData("OnEventSelected");
        if (funcData == null || !funcData.ExecutionRequirements.IsEligible(gs))
        {
            return;
        }

        if (funcData.IncreaseThemeCompletionLevelRequirements.IsEligible(gs))
        {
            gs.IncrementWorldTourThemeCompletionLevel(TierXManager.Instance.CurrentThemeName);
            PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
        }
    }

    public override bool OnWorldTourThemeSetupComplete()
    {
        ObjectiveDecoratorFunctionData funcData = TierXManager.Instance.ThemeDescriptor.ObjectiveDecorator.GetObjectiveFunctionsData("OnWorldTourThemeSetupComplete");
        if (funcData == null || !funcData.ExecutionRequirements.IsEligible(gs))
        {
            return false;
        }

        // For now we ignore this case, as it was not designed with this tutorial objective mechanic in mind.
        if (TierXManager.Instance.IsOverviewThemeActive())
        {
            return false;
        }

        string currentThemeName = TierXManager.Instance.CurrentThemeName;

        // Handle threshold level logic
        if (funcData.IncreaseThemeCompletionLevelRequirements.IsEligible(gs))
        {
            // This increase runs before the popup and narrative checks, so one call can raise the
            // level here and again after the narrative.
            gs.IncrementWorldTourThemeCompletionLevel(currentThemeName);
            PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
        }

        // Handle popup logic
        if (funcData.HasEligiblePopupToDisplay())
        {
            ObjectiveDecoratorPopupObjective popupObjective = funcData.GetPopupObjective();
            PopupData popupData = popupObjective.Popup;

            // GetPopupObjective already chose an eligible popup; this check runs again against gs
            // before the popup is queued.
            if (popupData.IsEligible(gs))
            {
                Action confirmAction =
                () => {
                    // The hook name and the per-popup flag are captured, so the level can be
                    // raised only when the confirm action runs.
                    PopupConfirmCallback("OnWorldTourThemeSetupComplete", popupObjective.IncreaseThemeCompletionLevelAfterPopup);
                };

                PopUpManager.Instance.TryShowPopUp(popupData.GetPopup(
                    new PopUpButtonAction(confirmAction)),
                    PopUpManager.ePriority.Objective, null);

                // Returning true once the popup is queued keeps the narrative branch from running
                // in the same call.
                return true;
            }
        }

        if (funcData.HasNarrativeToDisplay){

            NarrativeSceneForEventData narrativeSceneForEventData = funcData.Narrative;
            // These checks return false before any screen is pushed when the intro scene is not
            // eligible or its id is not found.
            if (!narrativeSceneForEventData.IsIntroSceneEligible(gs))
                return false;

            string introSceneID = narrativeSceneForEventData.IntroSceneID;
            NarrativeScene introScene = null;
            if (!TierXManager.Instance.GetNarrativeScene(introSceneID, out introScene))
                return false;

            // The screen is pushed and updated at once so ActiveCSRScreen is the crew progression
            // screen when it is read below.
            CSRScreenManager.Instance.PushScreen(ScreenID.CrewProgression);
            CSRScreenManager.Instance.UpdateImmediately();

            CrewProgressionScreen crewProgressionScreen = CSRScreenManager.Instance.ActiveCSRScreen as CrewProgressionScreen;
            // If the active screen is not a CrewProgressionScreen, the pushed screen stays on the
            // stack and false is returned.
            if (crewProgressionScreen == null)
                return false;

            crewProgressionScreen.SetupForNarrativeScene(introScene);
            if(funcData.IncreaseThemeCompletionLevelAfterNarrative)
            {
                gs.IncrementWorldTourThemeCompletionLevel(currentThemeName);
                PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
            }

            return true;
        }
        return false;
    }

    public override string Description()
    {
        string currentThemeName = TierXManager.Instance.CurrentThemeName;
        // The tag is chosen by the current theme's completion level, so the description changes as
        // that level rises.
        ThemeCompletionLevel currentLevel = gs.GetWorldTourThemeCompletionLevel(currentThemeName);
        return data.GetDescriptionTag(currentLevel);
    }

    

    private void PopupConfirmCallback(string functionID, bool increaseThemeCompletionLevel)
    {
        ObjectiveDecoratorFunctionData funcData = TierXManager.Instance.ThemeDescriptor.ObjectiveDecorator.GetObjectiveFunctionsData(functionID);
        // The popup list is evaluated again when the confirm action runs; if no popup is eligible
        // by then, no metric is logged and the level stays the same.
        if (funcData.HasEligiblePopupToDisplay() && increaseThemeCompletionLevel)
        {
            string currentThemeName = TierXManager.Instance.CurrentThemeName;
            Metrics.Log.AnEvent(Metrics.Events.WorldTourTutorial, new System.Collections.Generic.Dictionary<Metrics.Parameters, string>()
            {                
                { Metrics.Parameters.RTier, currentThemeName },
                { Metrics.Parameters.Title, funcData.GetPopupObjective().Popup.TitleText }
            });

            gs.IncrementWorldTourThemeCompletionLevel(currentThemeName);
            PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
            // The theme map is refreshed after the increase and the save request, so it is redrawn
            // after the level changes.
            TierXManager.Instance.RefreshThemeMap();
        }
    }
}
