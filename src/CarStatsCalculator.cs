/// <summary>
/// Works out the stats the car screens show.
/// </summary>
public class CarStatsCalculator
{
	public static CarStatsCalculator Instance { get; private set; }

	public CarStatsCalculator()
	{
		Instance = this;
	}

	/// <summary>
	/// The upgrade screen shows the selected car's performance index from the profile's physics
	/// setup; the car keeps it as its current index.
	/// </summary>
	public void CalculateUpgradeScreenPerformanceIndex()
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		profile.GetCurrentCar().CurrentPPIndex = profile.PlayerPhysicsSetup.PerformanceIndex;
	}
}
