using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The RP bonuses: those the configuration offers, and unique ones the game adds while it runs.
/// </summary>
public static class RPBonusManager
{
	public static List<RPBonus> Bonuses
	{
		get { return GameDatabase.Instance.RPBonusConfiguration.Bonuses; }
	}

	public static List<RPBonus> UniqueBonuses { get; } = new List<RPBonus>();

	/// <summary>
	/// The RP boost the nav bar shows, in percent: the awarded bonuses' multipliers added up.
	/// </summary>
	public static float NavBarValue()
	{
		return 100f * Bonuses.Concat(UniqueBonuses).Where(bonus => bonus.AwardThisBonus()).Sum(bonus => bonus.Multiplier);
	}

	/// <summary>
	/// Asks the nav bar to show the current value. The nav bar is not part of this build, so
	/// there is nothing to redraw; the RP boost screen reads NavBarValue itself.
	/// </summary>
	public static void RefreshUI()
	{
	}

	public static void AddUniqueBonusObject(RPBonus bonus)
	{
		UniqueBonuses.Add(bonus);
	}
}
