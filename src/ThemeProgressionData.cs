/*
 * Serializable pair of narrative and eligibility objects, both defaulted to dummy subclasses so
 * neither starts null.
 */
using System;

using UnityEngine;

[Serializable]
public class ThemeProgressionData
{
    public NarrativeSceneForEventData IntroNarrative = new EmptyDummyNarrativeSceneForEventData();
    public EligibilityRequirements IncreaseThemeCompletionLevelRequirements = new NeverEligibleDummyEligibilityRequirements();

    /// <summary>
    /// Initialises both members in turn; if either field were set to null, this would throw.
    /// </summary>
    public void Initialise()
    {
        IntroNarrative.Initialise();
        IncreaseThemeCompletionLevelRequirements.Initialise();
    }
}
