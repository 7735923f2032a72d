using System;

/// <summary>
/// Contains all the data used to decide what narrative scenes to show for a player's career.  
/// </summary>
[Serializable]
public class NarrativeSceneForEventData
{
    /// <summary>
    /// The sceneID used to show a narrative scene that introduces an event.
    /// </summary>
    public string PreRaceSceneID = string.Empty;

    /// <summary>
    /// The requirements used to decide eligibility for a @PreRaceSceneID.
    /// </summary>
    public EligibilityRequirements PreRaceRequirements = new AlwaysEligibleDummyEligibilityRequirements();

    /// <summary>
    /// The sceneID used to show a narrative scene that triggers after an event win.
    /// </summary>
    public string PostRaceWinSceneID = string.Empty;

    /// <summary>
    /// The sceneID used to show a narrative scene that triggers after an event loss.
    /// </summary>
    public string PostRaceLoseSceneID = string.Empty;

    /// <summary>
    /// The requirements used to decide elgibiltiy for a @PostRaceWinSceneID or @PostRaceLoseSceneID
    /// </summary>
    public EligibilityRequirements PostRaceRequirements = new AlwaysEligibleDummyEligibilityRequirements();

    /// <summary>
    /// The sceneID used to show an introductory narrative scene.
    /// </summary>
    public string IntroSceneID = string.Empty;

    /// <summary>
    /// The requirements used to decide eligibility for a @IntroSceneID
    /// </summary>
    public EligibilityRequirements IntroRequirements = new AlwaysEligibleDummyEligibilityRequirements();

    /// <summary>
    /// Requirements default to AlwaysEligibleDummyEligibilityRequirements instances, and scene IDs
    /// default to empty strings.
    /// </summary>
    public NarrativeSceneForEventData()
    {
    }

    /// <summary>
    /// Complete any initialisation that the class requires after loading.
    /// </summary>
    public void Initialise()
    {
        // Each requirement set is initialised here, so a new requirements field needs its own call
        // added.
        PreRaceRequirements.Initialise();
        PostRaceRequirements.Initialise();
        IntroRequirements.Initialise();
    }

    /// <summary>
    /// Checks only the requirements, so an empty PreRaceSceneID can still count as eligible.
    /// </summary>
    public virtual bool IsPreRaceSceneEligible(IGameState gs)
    {
        return PreRaceRequirements.IsEligible(gs);
    }

    /// <summary>
    /// One requirement set covers both the win and the loss scene; the race result, not this check,
    /// picks which ID applies.
    /// </summary>
    public virtual bool IsPostRaceSceneEligible(IGameState gs)
    {
        return PostRaceRequirements.IsEligible(gs);
    }
    public virtual bool IsIntroSceneEligible(IGameState gs)
    {
        return IntroRequirements.IsEligible(gs);
    }
}

/// <summary>
/// A useful default / dummy object that makes @NarrativeSceneForEventData behave as though all it's member variables aren't used.
/// </summary>
public class EmptyDummyNarrativeSceneForEventData : NarrativeSceneForEventData
{
    public EmptyDummyNarrativeSceneForEventData() { }

    /// <summary>
    /// These overrides ignore gs and every field, so no scene is ever eligible whatever IDs or
    /// requirements are set.
    /// </summary>
    public override bool IsPreRaceSceneEligible(IGameState gs)
    {
        return false;
    }

    public override bool IsPostRaceSceneEligible(IGameState gs)
    {
        return false;
    }
    public override bool IsIntroSceneEligible(IGameState gs)
    {
        return false;
    }
}
