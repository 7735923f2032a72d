/*
 * Decides eligibility as an OR of alternative game states, each an AND of conditions: a state
 * passes only if every condition passes, and the whole passes if any state does. Initialise
 * forwards to every state and, through it, every condition. ToString renders the same OR/AND
 * structure as indented text.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class EligibilityRequirements
{
	public class PossibleGameState
	{
		public List<EligibilityCondition> Conditions = new List<EligibilityCondition>();

		public void Initialise()
		{
			Conditions.ForEach(delegate(EligibilityCondition condition)
			{
				condition.Initialise();
			});
		}

		/// <summary>
		/// Stops at the first failing condition; a state with no conditions passes.
		/// </summary>
		public bool IsEligible(IGameState gameState)
		{
			foreach (EligibilityCondition condition in Conditions)
			{
				if (!condition.IsValid(gameState))
				{
					return false;
				}
			}
			return true;
		}

		public override string ToString()
		{
			if (Conditions.Count < 1)
			{
				return "PossibleGameState has no required conditions.";
			}
			return "   " + ConvertListToSeparatedString("\n   AND\n   ", Conditions);
		}
	}

	public List<PossibleGameState> PossibleGameStates = new List<PossibleGameState>();

	public void Initialise()
	{
		PossibleGameStates.ForEach(delegate(PossibleGameState state)
		{
			state.Initialise();
		});
	}

	/// <summary>
	/// Returns at the first passing state; with no states it returns false, so an empty requirement
	/// set is never eligible unless a subclass overrides this.
	/// </summary>
	public virtual bool IsEligible(IGameState gameState)
	{
		foreach (PossibleGameState possibleGameState in PossibleGameStates)
		{
			if (possibleGameState.IsEligible(gameState))
			{
				return true;
			}
		}
		return false;
	}

	public override string ToString()
	{
		if (PossibleGameStates.Count < 1)
		{
			return "EligibilityRequirements has no possible game states.";
		}
		return ConvertListToSeparatedString("\nOR\n", PossibleGameStates);
	}

	/// <summary>
	/// Places the separator only between items, so ["a","b","c"] with "|" gives "a|b|c"; an empty
	/// list yields the empty string.
	/// </summary>
	private static string ConvertListToSeparatedString<T>(string separator, List<T> list)
	{
		string text = string.Empty;
		for (int i = 0; i < list.Count; i++)
		{
			if (i == 0)
			{
				text += list[i].ToString();
			}
			else
			{
				text = text + separator + list[i].ToString();
			}
		}
		return text;
	}
}
