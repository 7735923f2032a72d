using DataSerialization;

public static class ThemeLayoutExtension
{
	public static ThemeOptionLayoutDetails GetThemeOptionLayoutDetails(this ThemeLayout themeLayout)
	{
		return themeLayout.LayoutDetails;
	}
}
