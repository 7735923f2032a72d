/// <summary>
/// The kinds of upgrade a car can be given.
/// </summary>
public enum eUpgradeType
{
	Engine,
	Turbo,
	Intake,
	Nitrous,
	Body,
	Tyres,
	Gearbox,
}
