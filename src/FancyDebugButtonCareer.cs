/// <summary>
/// A debug button that moves the active profile through the career.
/// </summary>
public abstract class FancyDebugButtonCareer : FancyDebugButton
{
	protected void GiveTierCar(eCarTier tier)
	{
		PlayerProfileManager.Instance.ActiveProfile.GiveCar(CarDataDefaults.GetDefaultCarForTier(tier), 0, false);
	}

	/// <summary>
	/// Completes every event of the tier; its boss races too when includeBossRaces is set.
	/// </summary>
	protected void CompleteTier(eCarTier tier, bool includeBossRaces)
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		foreach (RaceEventGroup group in GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.GetTierEvents(tier).Groups)
		{
			foreach (RaceEventData raceEvent in group.RaceEvents)
			{
				if (includeBossRaces || !raceEvent.IsBossRace())
				{
					profile.AddEventCompleted(raceEvent.EventID);
				}
			}
		}
	}
}
