/*
 * Serializable configuration for objective decorators: a type name, completion requirements,
 * per-hook function data keyed by string id, and description tags indexed by theme completion
 * level. Initialise on ObjectiveDecoratorData cascades to each function data entry and its
 * requirements, popups and narrative, and also to the completion requirements. A flag makes
 * repeated calls do nothing. Function data also reports which popup, if any, is eligible right
 * now.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic;
using NewsSystem;

[System.Serializable]
public class ObjectiveDecoratorFunctionData
{
    public bool HasNarrativeToDisplay = false;
    public bool IncreaseThemeCompletionLevelAfterNarrative = false;

    public EligibilityRequirements ExecutionRequirements = new AlwaysEligibleDummyEligibilityRequirements();
    public List<ObjectiveDecoratorPopupObjective> Popups = new List<ObjectiveDecoratorPopupObjective>();
    public NarrativeSceneForEventData Narrative = new EmptyDummyNarrativeSceneForEventData();
    public EligibilityRequirements IncreaseThemeCompletionLevelRequirements = new NeverEligibleDummyEligibilityRequirements();

    private bool isInitialised = false;

    public void Initialise()
    {
        if (isInitialised)
            return;

        ExecutionRequirements.Initialise();
        Popups.ForEach((p) => { p.Popup.Initialise(); });
        Narrative.Initialise();
        IncreaseThemeCompletionLevelRequirements.Initialise();

        isInitialised = true;
    }

    public bool HasEligiblePopupToDisplay()
    {
        return (GetPopupObjective() != null);
    }

    /// <summary>
    /// Returns the first popup in list order whose Popup is eligible against a freshly created game
    /// state facade, or null when none is.
    /// </summary>
    public ObjectiveDecoratorPopupObjective GetPopupObjective()
    {
        GameStateFacade gs = new GameStateFacade();
        return Popups.Find((p) => p.Popup.IsEligible(gs));
    }
}

[System.Serializable]
public class ObjectiveDecoratorPopupObjective {
    public bool IncreaseThemeCompletionLevelAfterPopup = false;
    public PopupData Popup = new PopupData();
}

[System.Serializable]
public class ObjectiveDecoratorData
{
    private bool isInitialised = false;

    public string ObjectiveDecoratorTypeString = "DummyObjectiveDecorator";
    public EligibilityRequirements CompletionRequirements = new NeverEligibleDummyEligibilityRequirements();
    public Dictionary<string, ObjectiveDecoratorFunctionData> ObjectiveFunctionsData = new Dictionary<string, ObjectiveDecoratorFunctionData>();
    public List<string> DescriptionTags = new List<string>();

    public ObjectiveDecoratorBase.ObjectiveDecoratorType ObjectiveDecoratorTypeEnum
    {
        // The enum is parsed from the string on every read, so the default
        // "DummyObjectiveDecorator" yields the matching enum value.
        get { return EnumHelper.FromString<ObjectiveDecoratorBase.ObjectiveDecoratorType>(ObjectiveDecoratorTypeString); }
    }

    public string GetDescriptionTag(ThemeCompletionLevel level)
    {
        // Levels past the end of the list give an empty string; for example, with two tags, level
        // 2 returns empty.
        if ((int)level >= DescriptionTags.Count)
            return string.Empty;
        else
            return DescriptionTags[(int)level];
    }

    public ObjectiveDecoratorFunctionData GetObjectiveFunctionsData(string id)
    {
        ObjectiveDecoratorFunctionData data = null;
        // A missing id leaves data null, so callers must check for null before using the result.
        ObjectiveFunctionsData.TryGetValue(id, out data);
        return data;
    }

    public void Initialise()
    {
        if (isInitialised)
            return;

        foreach (ObjectiveDecoratorFunctionData data in ObjectiveFunctionsData.Values)
        {
            data.Initialise();
        }

        CompletionRequirements.Initialise();

        isInitialised = true;
    }
}
