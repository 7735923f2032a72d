using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Everything the game keeps about the player; saved and loaded whole by PlayerProfileManager.
/// </summary>
[Serializable]
public class PlayerProfile
{
	public int Cash { get; set; }
	public int Gold { get; set; }
	public List<CarGarageInstance> CarsOwned { get; set; } = new List<CarGarageInstance>();
	public string CurrentlySelectedCarDBKey { get; set; }
	public List<int> EventsCompleted { get; set; } = new List<int>();
	public int RacesEntered { get; set; }
	public List<int> ObjectivesCompleted { get; set; } = new List<int>();
	public bool HasSeenWorldTourIntro { get; set; }

	/// <summary>
	/// Set once multiplayer objectives give way to the career's.
	/// </summary>
	public bool OverrideRTWObjectives { get; set; }

	public List<RateTheAppTrigger> RateTheAppTriggersShown { get; set; } = new List<RateTheAppTrigger>();

	/// <summary>
	/// Races left on the mechanic's tune-up; the mechanic is active while any are.
	/// </summary>
	public int MechanicRacesRemaining { get; set; }

	public Dictionary<string, int> CarePackagesReceived { get; set; } = new Dictionary<string, int>();
	public Dictionary<string, int> CarePackageRewardsReceived { get; set; } = new Dictionary<string, int>();

	/// <summary>
	/// The times of the current relay's legs run so far, the player's and the opponent's.
	/// </summary>
	public List<float> RelayHumanTimes { get; set; } = new List<float>();
	public List<float> RelayAiTimes { get; set; } = new List<float>();

	public Dictionary<string, WorldTourThemeProgress> WorldTourProgress { get; set; } = new Dictionary<string, WorldTourThemeProgress>();
	public List<WorldTourAnimationsCompleted> WorldTourAnimationsCompleted { get; set; } = new List<WorldTourAnimationsCompleted>();

	public int GetCurrentCash()
	{
		return Cash;
	}

	public CarGarageInstance GetCurrentCar()
	{
		return CarsOwned.Find(car => car.CarDBKey == CurrentlySelectedCarDBKey);
	}

	/// <summary>
	/// From the tier's crew battle events completed: none, some or all.
	/// </summary>
	public BossChallengeStateEnum GetBossChallengeState(eCarTier tier)
	{
		RaceEventGroup crewBattle = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.GetTierEvents(tier).CrewBattleEvents;
		int complete = crewBattle.NumEventsComplete();
		if (complete == 0)
		{
			return BossChallengeStateEnum.NOT_STARTED;
		}
		return complete == crewBattle.NumOfEvents() ? BossChallengeStateEnum.FINISHED : BossChallengeStateEnum.IN_PROGRESS;
	}

	public bool IsCarOwned(string carDBKey)
	{
		return CarsOwned.Any(car => car.CarDBKey == carDBKey);
	}

	public WorldTourThemeProgress GetWorldTourProgress(string themeID)
	{
		return WorldTourProgress.GetOrCreate(themeID);
	}

	public bool IsAnimationCompletedForWorldTourEventID(string themeID, string eventID)
	{
		WorldTourAnimationsCompleted completed = WorldTourAnimationsCompleted.Find(entry => entry.ThemeID == themeID);
		return completed != null && completed.AmimCompletedForTheme.Contains(eventID);
	}

	/// <summary>
	/// Set once the player has seen the results of the relay whose leg times are kept.
	/// </summary>
	public bool RelayResultsSeen { get; set; }

	/// <summary>
	/// The selected car as last set up for racing, and the PP index its physics were set up with;
	/// refreshed by UpdateCurrentCarSetup and UpdateCurrentPhysicsSetup after a new selection.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public CarGarageInstance CurrentCarSetup { get; private set; }

	[Newtonsoft.Json.JsonIgnore]
	public int CurrentPhysicsPPIndex { get; private set; }

	/// <summary>
	/// The player's copy of the car; null when the player does not own it.
	/// </summary>
	public CarGarageInstance GetCarFromID(string carDBKey)
	{
		return CarsOwned.Find(car => car.CarDBKey == carDBKey);
	}

	public void UpdateCurrentCarSetup()
	{
		CurrentCarSetup = GetCurrentCar();
	}

	public void UpdateCurrentPhysicsSetup()
	{
		CurrentPhysicsPPIndex = CurrentCarSetup == null ? 0 : CurrentCarSetup.CurrentPPIndex;
	}
}
