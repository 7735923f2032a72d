using System;

/// <summary>
/// The time an RP bonus may be awarded in (UTC). No Start means it has always begun, no End that
/// it never ends.
/// </summary>
[Serializable]
public class RPBonusWindow
{
	public DateTime? Start { get; set; }
	public DateTime? End { get; set; }

	public bool IsPermanent()
	{
		return Start == null && End == null;
	}

	public bool IsAbleToAwardBonus()
	{
		DateTime now = CSRDateTime.UtcNow;
		return (Start == null || Start.Value <= now) && (End == null || now < End.Value);
	}

	/// <summary>
	/// Zero or less once the window has begun.
	/// </summary>
	public TimeSpan TimeUntilStart()
	{
		return Start == null ? TimeSpan.Zero : Start.Value - CSRDateTime.UtcNow;
	}
}
