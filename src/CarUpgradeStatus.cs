using System;

/// <summary>
/// One upgrade of an owned car: the levels bought and the levels fitted, up to
/// CarUpgradeData.NUM_UPGRADE_LEVELS.
/// </summary>
[Serializable]
public class CarUpgradeStatus
{
	public int levelOwned;
	public int levelFitted;
}
