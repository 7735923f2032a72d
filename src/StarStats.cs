using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// How many of the player's cars hold each star, and the stars held in all.
/// </summary>
public class StarStats
{
	public Dictionary<StarType, int> NumStars { get; private set; } = Enum.GetValues(typeof(StarType)).Cast<StarType>().ToDictionary(star => star, star => 0);

	public int TotalStars
	{
		get { return NumStars.Where(entry => entry.Key != StarType.NONE).Sum(entry => entry.Value); }
	}
}
