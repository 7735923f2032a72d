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
	/// The player's level: 1 to begin with, and one more for each career event completed.
	/// </summary>
	public int GetPlayerLevel()
	{
		return 1 + EventsCompleted.Count;
	}
}
