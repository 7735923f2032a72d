using DataSerialization;

public static class ThemeLayoutExtension
{
	public static ThemeOptionLayoutDetails GetThemeOptionLayoutDetails(this ThemeLayout themeLayout)
	{
		// With no theme current (outside the world tour), the default layout details.
		return themeLayout == null ? new ThemeOptionLayoutDetails() : themeLayout.LayoutDetails;
	}
}
