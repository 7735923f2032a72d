/// <summary>
/// The mode the career map shows.
/// </summary>
public enum eGameMode
{
	Career,
	Multiplayer,
	WorldTour,
}
