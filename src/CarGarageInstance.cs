using System;
using System.Collections.Generic;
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

	[JsonIgnore]
	public eCarTier GetBaseCarTier
	{
		get { return CarDatabase.Instance.GetCar(CarDBKey).BaseCarTier; }
	}

	public int GetEvoPartsEarned(int upgradeLevel)
	{
		return upgradeLevel < EvoPartsEarned.Count ? EvoPartsEarned[upgradeLevel] : 0;
	}
}
