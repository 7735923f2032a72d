using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the game's objectives as components under its GameObject (decorators included), tells
/// them of each screen change and records the completed ones in the profile.
/// </summary>
public class ObjectiveManager : MonoBehaviour
{
	public static ObjectiveManager Instance { get; private set; }

	/// <summary>
	/// The first objective still to do; multiplayer objectives are passed over while the profile
	/// overrides them.
	/// </summary>
	public Objective CurrentObjective { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	private static PlayerProfile Profile
	{
		get { return PlayerProfileManager.Instance.ActiveProfile; }
	}

	private Objective[] Objectives
	{
		get { return GetComponentsInChildren<Objective>(); }
	}

	private bool IsOpen(Objective objective)
	{
		return objective.CompletionState() == eObjectiveState.NotComplete && !Profile.ObjectivesCompleted.Contains(objective.UID());
	}

	public void ScreenHasChanged(ScreenID newScreen)
	{
		FindCompletedObjectives();
		foreach (Objective objective in Objectives.Where(IsOpen))
		{
			objective.ScreenHasChanged(newScreen);
		}
	}

	/// <summary>
	/// The objectives still to do by their own state, so that a completion one theme's decorator
	/// recorded under its objective's ID does not silence the next theme's. Decorators are left
	/// out: each objective tells its current one.
	/// </summary>
	private IEnumerable<Objective> Undecorated
	{
		get { return Objectives.Where(o => o.CompletionState() == eObjectiveState.NotComplete && !(o is ObjectiveDecoratorBase)); }
	}

	public void OnWorldTourThemeSetupComplete()
	{
		foreach (Objective objective in Undecorated)
		{
			objective.OnWorldTourThemeSetupComplete();
		}
	}

	public void OnEventSelected(RaceEventData eventData)
	{
		foreach (Objective objective in Undecorated)
		{
			objective.OnEventSelected(eventData);
		}
	}

	public void FindCompletedObjectives()
	{
		foreach (Objective objective in Objectives.Where(o => o.CompletionState() == eObjectiveState.Complete))
		{
			if (!Profile.ObjectivesCompleted.Contains(objective.UID()))
			{
				Profile.ObjectivesCompleted.Add(objective.UID());
			}
		}
		UpdateCurrentObjective();
	}

	public void RecordCompleted(int uid)
	{
		if (!Profile.ObjectivesCompleted.Contains(uid))
		{
			Profile.ObjectivesCompleted.Add(uid);
		}
		UpdateCurrentObjective();
	}

	public void UpdateCurrentObjective()
	{
		CurrentObjective = Objectives.FirstOrDefault(o => IsOpen(o) && !(Profile.OverrideRTWObjectives && o is ObjectiveMultiplayerBase));
	}
}
