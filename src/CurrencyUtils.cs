using System.Globalization;

/// <summary>
/// Money as the game writes it.
/// </summary>
public static class CurrencyUtils
{
	/// <summary>
	/// The cash in the cash colour, then back to white, e.g. "[#3FB63F]$1,500[#FFFFFF]".
	/// </summary>
	public static string GetColouredCashString(int cash)
	{
		return "[#3FB63F]$" + cash.ToString("N0", CultureInfo.InvariantCulture) + "[#FFFFFF]";
	}
}
