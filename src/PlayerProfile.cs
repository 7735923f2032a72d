using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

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
	public int RacesWon { get; set; }
	public int FriendRacesWon { get; set; }
	public int FriendRacesLost { get; set; }
	public int OnlineRacesWon { get; set; }
	public List<eLegacyObjective> LegacyObjectivesCompleted { get; set; } = new List<eLegacyObjective>();
	public bool HasVisitedMechanicScreen { get; set; }

	/// <summary>
	/// The player's best time in each car (by key) and, for race-your-friends rewards, the star
	/// each car was last rewarded for.
	/// </summary>
	public Dictionary<string, float> BestCarTimes { get; set; } = new Dictionary<string, float>();
	public Dictionary<string, StarType> FriendsStarsRewarded { get; set; } = new Dictionary<string, StarType>();

	/// <summary>
	/// DateTime.MinValue for never.
	/// </summary>
	public DateTime DailyBattlesLastEventAt { get; set; } = DateTime.MinValue;

	/// <summary>
	/// Local time.
	/// </summary>
	public DateTime LastBundleOfferTimeShown { get; set; } = DateTime.MinValue;

	/// <summary>
	/// How often each popup (by ID) was seen, and when it was first seen (UTC).
	/// </summary>
	public Dictionary<int, int> PopupSeenCounts { get; set; } = new Dictionary<int, int>();
	public Dictionary<int, DateTime> PopupFirstSeenTimes { get; set; } = new Dictionary<int, DateTime>();

	/// <summary>
	/// The leaderboard ID of the multiplayer season last played; -1 for none.
	/// </summary>
	public int SeasonLastPlayedLeaderboardID { get; set; } = -1;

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

	/// <summary>
	/// When the RP boost earned by the last watched video ends (UTC).
	/// </summary>
	public DateTime VideoForRPBonusEndTime { get; set; }

	/// <summary>
	/// The videos watched for each reward on VideoForRewardDay (the device's date).
	/// </summary>
	public Dictionary<VideoForRewardConfiguration.eRewardID, int> VideoForRewardViews { get; set; } = new Dictionary<VideoForRewardConfiguration.eRewardID, int>();
	public DateTime VideoForRewardDay { get; set; }

	public int GetCurrentCash()
	{
		return Cash;
	}

	public int GetCurrentGold()
	{
		return Gold;
	}

	/// <summary>
	/// Friend races end in a win or a loss.
	/// </summary>
	[JsonIgnore]
	public int FriendRacesPlayed
	{
		get { return FriendRacesWon + FriendRacesLost; }
	}

	[JsonIgnore]
	public int EventsCompletedTier1
	{
		get { return EventsCompletedInTier(eCarTier.TIER_1); }
	}

	[JsonIgnore]
	public int EventsCompletedTier2
	{
		get { return EventsCompletedInTier(eCarTier.TIER_2); }
	}

	[JsonIgnore]
	public int EventsCompletedTier3
	{
		get { return EventsCompletedInTier(eCarTier.TIER_3); }
	}

	[JsonIgnore]
	public int EventsCompletedTier4
	{
		get { return EventsCompletedInTier(eCarTier.TIER_4); }
	}

	[JsonIgnore]
	public int EventsCompletedTier5
	{
		get { return EventsCompletedInTier(eCarTier.TIER_5); }
	}

	/// <summary>
	/// The completed events among the career's events of the tier.
	/// </summary>
	private int EventsCompletedInTier(eCarTier tier)
	{
		return GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.GetTierEvents(tier).Groups.Sum(group => group.NumEventsComplete());
	}

	public int GetPopupSeenCount(int popupID)
	{
		int count;
		return PopupSeenCounts.TryGetValue(popupID, out count) ? count : 0;
	}

	/// <summary>
	/// DateTime.MinValue for a popup never seen.
	/// </summary>
	public DateTime GetPopupFirstSeenTime(int popupID)
	{
		DateTime time;
		return PopupFirstSeenTimes.TryGetValue(popupID, out time) ? time : DateTime.MinValue;
	}

	public CarGarageInstance GetCurrentCar()
	{
		return GetCarFromID(CurrentlySelectedCarDBKey);
	}

	/// <summary>
	/// From the tier's crew battle events completed: all (finished), none, or some.
	/// </summary>
	public BossChallengeStateEnum GetBossChallengeState(eCarTier tier)
	{
		RaceEventGroup crewBattle = GameDatabase.Instance.CareerConfiguration.CareerRaceEvents.GetTierEvents(tier).CrewBattleEvents;
		int complete = crewBattle.NumEventsComplete();
		if (complete == crewBattle.NumOfEvents())
		{
			return BossChallengeStateEnum.FINISHED;
		}
		return complete == 0 ? BossChallengeStateEnum.NOT_STARTED : BossChallengeStateEnum.IN_PROGRESS;
	}

	public bool IsCarOwned(string carDBKey)
	{
		return GetCarFromID(carDBKey) != null;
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
	/// The player's level: 1 to begin with, and one more for each career event completed.
	/// </summary>
	public int GetPlayerLevel()
	{
		return 1 + EventsCompleted.Count;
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

	public string DisplayNameWithUserNameFallback()
	{
		return string.IsNullOrEmpty(DisplayName) ? UserName : DisplayName;
	}

	/// <summary>
	/// Gives the car, or makes the player's own one pro when the award is, and selects it.
	/// </summary>
	public void AwardCar(string carDBKey, bool isPro)
	{
		GiveCar(carDBKey, 0, isPro);
		GetCarFromID(carDBKey).IsPro |= isPro;
		CurrentlySelectedCarDBKey = carDBKey;
		UpdateCurrentSetups();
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

	/// <summary>
	/// Set once the player has seen the results of the relay whose leg times are kept.
	/// </summary>
	public bool RelayResultsSeen { get; set; }

	/// <summary>
	/// The player's copy of the car; null when the player does not own it.
	/// </summary>
	public CarGarageInstance GetCarFromID(string carDBKey)
	{
		return CarsOwned.Find(car => car.CarDBKey == carDBKey);
	}

	public int BestEverMultiplayerWinStreak { get; set; }
	public int BestEverMultiplayerWinStreakBanked { get; set; }
	public int TotalMultiplayerStreaksCompleted { get; set; }
	public int TotalMultiplayerStreaksLost { get; set; }
	public int NumberOfStargazerMoments { get; set; }
	public bool HasUpgradedFuelTank { get; set; }

	/// <summary>
	/// The steps of the multiplayer tutorial done.
	/// </summary>
	public bool MultiplayerTutorial_VersusRaceTeamCompleted { get; set; }
	public bool MultiplayerTutorial_ConsumablesTimeRaceTeamCompleted { get; set; }
	public bool MultiplayerTutorial_TracksideUpgradesCompleted { get; set; }
	public bool MultiplayerTutorial_FirstPrizeCompleted { get; set; }
	public bool MultiplayerTutorial_CardsButNoCarPartCompleted { get; set; }
	public bool MultiplayerTutorial_EliteClubCompleted { get; set; }
	public bool MultiplayerTutorial_LostWinStreakCompleted { get; set; }
	public bool MultiplayerTutorial_MapRaceTeamCompleted { get; set; }
	public bool MultiplayerTutorial_FirstCarPartCompleted { get; set; }
	public bool MultiplayerTutorial_PrizeScreenCompleted { get; set; }
	public bool MultiplayerTutorial_ElitePassCompleted { get; set; }
	public bool MultiplayerTutorial_EliteCarCompleted { get; set; }
	public bool MultiplayerTutorial_HasSeenRespectScreen { get; set; }

	/// <summary>
	/// The selected car's setup (the level fitted of each upgrade) and the physics it races with,
	/// rebuilt by UpdateCurrentCarSetup then UpdateCurrentPhysicsSetup when the car or its upgrades
	/// change.
	/// </summary>
	[JsonIgnore]
	public Dictionary<eUpgradeType, int> CurrentCarSetup { get; private set; } = new Dictionary<eUpgradeType, int>();

	[JsonIgnore]
	public CarPhysicsSetup PlayerPhysicsSetup { get; private set; } = new CarPhysicsSetup();

	public void UpdateCurrentCarSetup()
	{
		CurrentCarSetup = GetCurrentCar().UpgradeStatus.ToDictionary(upgrade => upgrade.Key, upgrade => upgrade.Value.levelFitted);
	}

	public void UpdateCurrentPhysicsSetup()
	{
		PlayerPhysicsSetup = new CarPhysicsSetup(CurrentlySelectedCarDBKey, CurrentCarSetup);
	}

	/// <summary>
	/// Both of the above, once the car database is loaded; a profile without a current car keeps
	/// the empty setup.
	/// </summary>
	public void UpdateCurrentSetups()
	{
		if (GetCurrentCar() != null)
		{
			UpdateCurrentCarSetup();
			UpdateCurrentPhysicsSetup();
		}
	}

	/// <summary>
	/// A car already owned stays as it is.
	/// </summary>
	public void GiveCar(string carDBKey, int colourIndex, bool isPro)
	{
		if (!IsCarOwned(carDBKey))
		{
			CarsOwned.Add(new CarGarageInstance { CarDBKey = carDBKey, ColourIndex = colourIndex, IsPro = isPro, CurrentPPIndex = CarDatabase.Instance.GetCar(carDBKey).PPIndex });
		}
	}

	public void AddCash(int amount)
	{
		Cash += amount;
	}

	public void AddEventCompleted(int eventID)
	{
		if (!EventsCompleted.Contains(eventID))
		{
			EventsCompleted.Add(eventID);
		}
	}
}
