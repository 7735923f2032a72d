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

	public string DisplayName { get; set; }
	public string UserName { get; set; }

	/// <summary>
	/// The paint schemes won for each car, by car key.
	/// </summary>
	public Dictionary<string, List<string>> UnlockedLiveries { get; set; } = new Dictionary<string, List<string>>();

	/// <summary>
	/// The multiplayer event saved as the player's (-1 for none), and whether the player has entered it.
	/// </summary>
	public int MultiplayerEventID { get; set; } = -1;
	public bool MultiplayerEventEntered { get; set; }

	/// <summary>
	/// How hard the opponents of the player's multiplayer event are, from 0.
	/// </summary>
	public int EventDifficultyLevel { get; set; }

	[Newtonsoft.Json.JsonIgnore]
	public CarPhysicsSetup PlayerPhysicsSetup
	{
		get { return new CarPhysicsSetup { CarDBKey = CurrentlySelectedCarDBKey }; }
	}

	public string DisplayNameWithUserNameFallback()
	{
		return string.IsNullOrEmpty(DisplayName) ? UserName : DisplayName;
	}

	/// <summary>
	/// Gives the car, or makes the player's own one pro when the award is, and selects it.
	/// </summary>
	public void AwardCar(string carDBKey, bool isPro)
	{
		CarGarageInstance car = CarsOwned.Find(owned => owned.CarDBKey == carDBKey);
		if (car == null)
		{
			car = new CarGarageInstance { CarDBKey = carDBKey };
			CarsOwned.Add(car);
		}
		car.IsPro |= isPro;
		CurrentlySelectedCarDBKey = carDBKey;
	}

	public void AwardUnlockableLivery(string carDBKey, string livery)
	{
		List<string> liveries = UnlockedLiveries.GetOrCreate(carDBKey);
		if (!liveries.Contains(livery))
		{
			liveries.Add(livery);
		}
	}

	public void ApplyUnlockableLiveryToCurrentCar(string livery)
	{
		GetCurrentCar().AppliedLivery = livery;
	}
}
