/// <summary>
/// How far the player has come through a world-tour theme, lowest first.
/// </summary>
public enum ThemeCompletionLevel
{
	LEVEL_0,
	LEVEL_1,
	LEVEL_2,
	LEVEL_3,
	LEVEL_4,
}
