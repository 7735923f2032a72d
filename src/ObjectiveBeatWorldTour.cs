/*
 * Runs an objective whose behaviour is handed to a decorator chosen by the active World Tour
 * theme. Each handler returns a neutral value when no theme descriptor exists or the overview
 * theme is active. Otherwise it fetches the decorator, which is rebuilt whenever the theme
 * supplies a different data object, and forwards the call.
 */
using UnityEngine;

/// <summary>
/// Complete World Tours.
/// </summary>
public class ObjectiveBeatWorldTour : Objective
{
    public const int ObjectiveID = 15002;

    /// <summary>
    /// Data the cached decorator was built from. It is compared by reference to spot a theme
    /// change.
    /// </summary>
    private ObjectiveDecoratorData CachedObjectiveDecoratorData;
    private ObjectiveDecoratorBase CachedObjectiveDecorator;

    public ObjectiveBeatWorldTour() { }

    public override int UID()
    {
        return ObjectiveID;
    }

    private ObjectiveDecoratorBase GetCurrentObjectiveDecorator()
    {
        ObjectiveDecoratorData currentObjectiveDecoratorData = TierXManager.Instance.ThemeDescriptor.ObjectiveDecorator;
        // A new data instance triggers a rebuild even if its contents match the old one.
        if (!object.ReferenceEquals(this.CachedObjectiveDecoratorData, currentObjectiveDecoratorData))
        {
            this.CachedObjectiveDecoratorData = currentObjectiveDecoratorData;
            // Initialise runs once per new data object, before the decorator is created from it.
            this.CachedObjectiveDecoratorData.Initialise();
            // The previous theme's decorator is removed, so only the current one stays attached.
            Destroy(this.CachedObjectiveDecorator);
            this.CachedObjectiveDecorator = ObjectiveDecoratorBase.Create(this, currentObjectiveDecoratorData);
        }

        return this.CachedObjectiveDecorator;
    }
    public override eObjectiveState CompletionState()
    {
        // Completion is never reported from here.
        return eObjectiveState.NotComplete;
    }

    public override void ScreenHasChanged(ScreenID newScreen)
    {

    }

    public override void OnEventSelected(RaceEventData eventData)
    {
        // This guard also keeps GetCurrentObjectiveDecorator from reading ObjectiveDecorator off a
        // null descriptor.
        if (TierXManager.Instance.ThemeDescriptor == null ||
            TierXManager.Instance.IsOverviewThemeActive())
        {
            return;
        }

        ObjectiveDecoratorBase objectiveDecorator = this.GetCurrentObjectiveDecorator();
        objectiveDecorator.OnEventSelected(eventData);
    }

    public override bool OnWorldTourThemeSetupComplete()
    {
        if (TierXManager.Instance.ThemeDescriptor == null ||
            TierXManager.Instance.IsOverviewThemeActive())
        {
            return false;
        }

        ObjectiveDecoratorBase objectiveDecorator = this.GetCurrentObjectiveDecorator();
        return objectiveDecorator.OnWorldTourThemeSetupComplete();
    }

    public override string Description()
    {
        if (TierXManager.Instance.ThemeDescriptor == null ||
            TierXManager.Instance.IsOverviewThemeActive())
        {
            return string.Empty;
        }

        ObjectiveDecoratorBase objectiveDecorator = this.GetCurrentObjectiveDecorator();
        // The decorator returns a localisation key, which is translated here.
        return LocalisationManager.Translate(objectiveDecorator.Description());
    }
}
