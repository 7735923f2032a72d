using System;

/// <summary>
/// An extra share of RP: a Multiplier of 0.25 adds a quarter to the RP a race gives.
/// </summary>
[Serializable]
public class RPBonus
{
	public RP_BONUS_TYPE Type { get; set; }
	public float Multiplier { get; set; }

	/// <summary>
	/// When the bonus may be awarded; null for a bonus with no time limits.
	/// </summary>
	public RPBonusWindow Window { get; set; }

	/// <summary>
	/// The car a car-specific bonus is for; null for other bonuses.
	/// </summary>
	public RPMultiplierBonus MultiplierBonus { get; set; }

	public RP_BONUS_TYPE GetBoostType()
	{
		return Type;
	}

	public RPBonusWindow GetBonusWindow()
	{
		return Window;
	}

	/// <summary>
	/// Awarded while its window is open; a car's bonus only while that car is the current car.
	/// </summary>
	public virtual bool AwardThisBonus()
	{
		if (Window != null && !Window.IsAbleToAwardBonus())
		{
			return false;
		}
		return MultiplierBonus == null || MultiplierBonus.CarDBKey == PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey;
	}
}
