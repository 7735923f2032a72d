/// <summary>
/// The stars a player can hold on a car, lowest first.
/// </summary>
public enum StarType
{
	NONE,
	BRONZE,
	SILVER,
	GOLD,
}
