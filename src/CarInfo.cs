using System;
using System.Collections.Generic;

/// <summary>
/// One car of the game, as the car data describes it.
/// </summary>
[Serializable]
public class CarInfo
{
	public string Key { get; set; }
	public string LongName { get; set; }
	public string MediumName { get; set; }
	public eCarTier BaseCarTier { get; set; }
	public int CashPrice { get; set; }
	public int GoldPrice { get; set; }
	public bool UsesEvo { get; set; }

	/// <summary>
	/// The stock car's performance index.
	/// </summary>
	public int PPIndex { get; set; }

	/// <summary>
	/// The time in seconds to beat for each star; a car without them gives no star.
	/// </summary>
	public Dictionary<StarType, float> StarTimes { get; set; } = new Dictionary<StarType, float>();

	/// <summary>
	/// A car with a price can be bought in the showroom.
	/// </summary>
	public bool IsAvailableToBuyInShowroom()
	{
		return CashPrice > 0 || GoldPrice > 0;
	}

	public bool UsesEvoUpgrades()
	{
		return UsesEvo;
	}
}
