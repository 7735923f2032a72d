using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// A car the player owns, with its upgrades and evo parts.
/// </summary>
[Serializable]
public class CarGarageInstance
{
	public string CarDBKey { get; set; }
	public bool IsPro { get; set; }

	/// <summary>
	/// Evo parts earned at each upgrade level, and how many of them are spent.
	/// </summary>
	public List<int> EvoPartsEarned { get; set; } = new List<int>();
	public int NumEvoPartsSpent { get; set; }

	/// <summary>
	/// The paint scheme on the car; null for its own.
	/// </summary>
	public string AppliedLivery { get; set; }

	public int ColourIndex { get; set; }
	public bool EliteCar { get; set; }

	/// <summary>
	/// The performance index the car was last worked out at; its stock index when given.
	/// </summary>
	public int CurrentPPIndex { get; set; }

	/// <summary>
	/// The levels bought and fitted of each upgrade.
	/// </summary>
	public Dictionary<eUpgradeType, CarUpgradeStatus> UpgradeStatus { get; set; } = CarUpgrades.ValidUpgrades.ToDictionary(type => type, type => new CarUpgradeStatus());

	[JsonIgnore]
	public eCarTier GetBaseCarTier
	{
		get { return CarDatabase.Instance.GetCar(CarDBKey).BaseCarTier; }
	}

	public int GetEvoPartsEarned(int upgradeLevel)
	{
		return upgradeLevel < EvoPartsEarned.Count ? EvoPartsEarned[upgradeLevel] : 0;
	}

	/// <summary>
	/// Every upgrade bought to its top level.
	/// </summary>
	public bool GetIsFullyUpgraded()
	{
		return EveryUpgrade(status => status.levelOwned >= CarUpgradeData.NUM_UPGRADE_LEVELS);
	}

	/// <summary>
	/// Every level bought is fitted.
	/// </summary>
	public bool GetIsFullyFitted()
	{
		return EveryUpgrade(status => status.levelFitted >= status.levelOwned);
	}

	private bool EveryUpgrade(Func<CarUpgradeStatus, bool> test)
	{
		return Enum.GetValues(typeof(eUpgradeType)).Cast<eUpgradeType>()
			.All(type => test(UpgradeStatus.TryGetValue(type, out CarUpgradeStatus status) ? status : new CarUpgradeStatus()));
	}
}
