using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The physics a car races with: the car, and its performance index from its stock index and the
/// upgrade levels fitted to it.
/// </summary>
public class CarPhysicsSetup
{
	public const int PP_PER_UPGRADE_LEVEL = 5;

	/// <summary>
	/// Null for no car.
	/// </summary>
	public string CarDBKey { get; private set; }

	public int PerformanceIndex { get; private set; }

	public CarPhysicsSetup()
	{
	}

	public CarPhysicsSetup(string carDBKey, Dictionary<eUpgradeType, int> levelsFitted)
	{
		CarDBKey = carDBKey;
		PerformanceIndex = CarDatabase.Instance.GetCar(carDBKey).PPIndex + levelsFitted.Values.Sum() * PP_PER_UPGRADE_LEVEL;
	}
}
