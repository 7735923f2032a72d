/// <summary>
/// The objectives of the earlier objective system, still recorded in the profile.
/// </summary>
public enum eLegacyObjective
{
	WinFirstRace,
	BuyFirstCar,
	UpgradeCar,
}
