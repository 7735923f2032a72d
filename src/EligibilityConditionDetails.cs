using System;
using System.Collections.Generic;

/// <summary>
/// The values of one eligibility condition, as read from configuration. Ranges include both bounds
/// and are open when a bound is not given.
/// </summary>
[Serializable]
public class EligibilityConditionDetails
{
	/// <summary>
	/// How many of the themes selected by ThemeID must pass.
	/// </summary>
	public enum MatchRequirement
	{
		All,
		Any,
	}

	public string StringValue { get; set; }
	public List<string> StringValues { get; set; } = new List<string>();
	public int IntValue { get; set; }
	public List<int> IntValues { get; set; } = new List<int>();
	public int MinValue { get; set; } = int.MinValue;
	public int MaxValue { get; set; } = int.MaxValue;
	public float MinFloatValue { get; set; } = float.NegativeInfinity;
	public float MaxFloatValue { get; set; } = float.PositiveInfinity;
	public int IncrementValue { get; set; }
	public bool Won { get; set; }
	public string ThemeID { get; set; }
	public string SequenceID { get; set; }
	public string EventType { get; set; }
	public DateTime MinDateTime { get; set; } = DateTime.MinValue;
	public DateTime MaxDateTime { get; set; } = DateTime.MaxValue;
	public TimeSpan TimeSpanDifference { get; set; }
	public eCarTier TierEnum { get; set; }
	public eGameMode GameModeEnum { get; set; }
	public eLegacyObjective ObjectiveEnum { get; set; }
	public StarType RYFStarEnum { get; set; }
	public MatchRequirement MatchRequirmentEnum { get; set; }
}
