using System;

/// <summary>
/// How far one upgrade of a car is bought, and how far the bought levels are fitted.
/// </summary>
[Serializable]
public class CarUpgradeStatus
{
	public int levelOwned;
	public int levelFitted;
}
