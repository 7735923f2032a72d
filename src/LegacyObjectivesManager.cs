/// <summary>
/// The objectives of the earlier objective system, as the profile records them.
/// </summary>
public static class LegacyObjectivesManager
{
	public static bool IsLegacyObjectiveCompleted(eLegacyObjective objective)
	{
		return PlayerProfileManager.Instance.ActiveProfile.LegacyObjectivesCompleted.Contains(objective);
	}
}
