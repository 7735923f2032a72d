/// <summary>
/// The kinds of car upgrade.
/// </summary>
public enum eUpgradeType
{
	ENGINE,
	TURBO,
	INTAKE,
	NITROUS,
	BODY,
	TYRES,
	GEARBOX,
}
