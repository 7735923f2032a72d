using UnityEngine;

/// <summary>
/// A goal set for the player. Objectives are components under the ObjectiveManager, which tells
/// them of the game's changes.
/// </summary>
public abstract class Objective : MonoBehaviour
{
	public abstract int UID();

	public abstract eObjectiveState CompletionState();

	public abstract void ScreenHasChanged(ScreenID newScreen);

	public virtual void OnEventSelected(RaceEventData eventData)
	{
	}

	/// <summary>
	/// Answers whether the objective showed something for the theme.
	/// </summary>
	public virtual bool OnWorldTourThemeSetupComplete()
	{
		return false;
	}

	public virtual string Description()
	{
		return string.Empty;
	}

	/// <summary>
	/// Records the objective as completed in the profile.
	/// </summary>
	protected void ObjectiveCompleted()
	{
		ObjectiveManager.Instance.RecordCompleted(UID());
	}
}
