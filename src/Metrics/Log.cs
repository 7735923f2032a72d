/*
 * Keeps each analytics event logged, with its parameters, in an in-memory list in call order.
 */
using System.Collections.Generic;

namespace Metrics
{
	/// <summary>
	/// Records the game's analytics events, in order.
	/// </summary>
	public static class Log
	{
		public static readonly List<KeyValuePair<Events, Dictionary<Parameters, string>>> Recorded = new List<KeyValuePair<Events, Dictionary<Parameters, string>>>();

		public static void AnEvent(Events evt)
		{
			// Passes a fresh empty dictionary, so no entry logged through this overload holds
			// null.
			AnEvent(evt, new Dictionary<Parameters, string>());
		}

		public static void AnEvent(Events evt, Dictionary<Parameters, string> parameters)
		{
			Recorded.Add(new KeyValuePair<Events, Dictionary<Parameters, string>>(evt, parameters));
		}
	}
}
