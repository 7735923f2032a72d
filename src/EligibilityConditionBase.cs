using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// The logic of one kind of eligibility condition; its values come from EligibilityConditionDetails.
/// </summary>
public abstract class EligibilityConditionBase
{
	public delegate bool MatchCheck(string stringValue, IGameState gameState, EligibilityConditionDetails details);

	public bool IsValid(IGameState gameState, EligibilityConditionDetails details)
	{
		return IsConditionValid(gameState, details);
	}

	public string HumanReadable(EligibilityConditionDetails details)
	{
		return HumanReadableValidConditionString(details);
	}

	protected abstract bool IsConditionValid(IGameState gameState, EligibilityConditionDetails details);

	protected virtual string HumanReadableValidConditionString(EligibilityConditionDetails details)
	{
		return GetType().Name + " holds";
	}

	/// <summary>
	/// Both bounds are included.
	/// </summary>
	protected bool IsInRange(int value, EligibilityConditionDetails details)
	{
		return value >= details.MinValue && value <= details.MaxValue;
	}

	protected bool IsInRange(float value, EligibilityConditionDetails details)
	{
		return value >= details.MinFloatValue && value <= details.MaxFloatValue;
	}

	protected string HumanReadableRange(EligibilityConditionDetails details)
	{
		return "between " + details.MinValue + " and " + details.MaxValue;
	}

	protected string HumanReadableThemeID(EligibilityConditionDetails details)
	{
		if (string.IsNullOrEmpty(details.ThemeID))
		{
			return "the current theme";
		}
		return "the themes which match the expression '" + details.ThemeID + "'";
	}

	/// <summary>
	/// The theme the details name, or the current theme when they name none.
	/// </summary>
	protected string WorldTourThemeID(IGameState gameState, EligibilityConditionDetails details)
	{
		return string.IsNullOrEmpty(details.ThemeID) ? gameState.CurrentWorldTourThemeID : details.ThemeID;
	}

	/// <summary>
	/// The current theme when ThemeID is empty; otherwise every known theme whose ID the ThemeID
	/// regular expression matches whole.
	/// </summary>
	protected List<string> WorldTourThemeIDs(IGameState gameState, EligibilityConditionDetails details)
	{
		if (string.IsNullOrEmpty(details.ThemeID))
		{
			string current = gameState.CurrentWorldTourThemeID;
			return string.IsNullOrEmpty(current) ? new List<string>() : new List<string> { current };
		}
		Regex expression = new Regex("^(?:" + details.ThemeID + ")$");
		return TierXManager.Instance.ThemeIDs.Where(id => expression.IsMatch(id)).ToList();
	}

	/// <summary>
	/// All: every value must pass (and there must be one); Any: at least one must.
	/// </summary>
	protected bool AreMatchesValid(List<string> stringValues, MatchCheck isStringMatchValid, IGameState gameState, EligibilityConditionDetails details)
	{
		if (details.MatchRequirmentEnum == EligibilityConditionDetails.MatchRequirement.Any)
		{
			return stringValues.Any(value => isStringMatchValid(value, gameState, details));
		}
		return stringValues.Count > 0 && stringValues.All(value => isStringMatchValid(value, gameState, details));
	}
}
