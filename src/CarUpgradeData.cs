/// <summary>
/// Upgrade data shared by every car.
/// </summary>
public class CarUpgradeData
{
	public const int NUM_UPGRADE_LEVELS = 5;
}
