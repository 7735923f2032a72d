using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The upgrades a car can take.
/// </summary>
public static class CarUpgrades
{
	public static List<eUpgradeType> ValidUpgrades { get; } = Enum.GetValues(typeof(eUpgradeType)).Cast<eUpgradeType>().ToList();
}
