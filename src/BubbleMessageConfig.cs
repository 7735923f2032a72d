/// <summary>
/// How a bubble message looks and where it is placed.
/// </summary>
public class BubbleMessageConfig
{
	public enum ThemeStyle
	{
		NORMAL,
		SMALL,
	}

	public enum PositionType
	{
		SCREEN_RELATIVE,
		BOX_RELATIVE,
	}
}
