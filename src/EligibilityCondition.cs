using System;
using System.Collections.Generic;

/// <summary>
/// One rule read from configuration: Type names the condition class (with its Condition suffix left
/// off, or the whole class name) and Details hold its values.
/// </summary>
[Serializable]
public class EligibilityCondition
{
	private static readonly Dictionary<string, Type> ConditionTypes = new Dictionary<string, Type>();

	public string Type { get; set; }

	public EligibilityConditionDetails Details { get; set; } = new EligibilityConditionDetails();

	private EligibilityConditionBase condition;

	/// <summary>
	/// Resolves the condition class named by Type; throws ArgumentException when there is none.
	/// </summary>
	public void Initialise()
	{
		condition = (EligibilityConditionBase)Activator.CreateInstance(ResolveType(Type));
	}

	public bool IsValid(IGameState gameState)
	{
		if (condition == null)
		{
			Initialise();
		}
		return condition.IsValid(gameState, Details);
	}

	public override string ToString()
	{
		if (condition == null)
		{
			Initialise();
		}
		return condition.HumanReadable(Details);
	}

	private static Type ResolveType(string typeName)
	{
		lock (ConditionTypes)
		{
			if (!ConditionTypes.TryGetValue(typeName ?? string.Empty, out Type type))
			{
				Type conditionBaseType = typeof(EligibilityConditionBase);
				foreach (string name in new[] { typeName + "Condition", typeName })
				{
					Type candidate = conditionBaseType.Assembly.GetType(name);
					if (candidate != null && conditionBaseType.IsAssignableFrom(candidate) && !candidate.IsAbstract)
					{
						type = candidate;
						break;
					}
				}
				if (type == null)
				{
					throw new ArgumentException("No eligibility condition class for type '" + typeName + "'");
				}
				ConditionTypes[typeName] = type;
			}
			return type;
		}
	}
}
