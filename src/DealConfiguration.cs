using System;

/// <summary>
/// Delivery times and gold rewards of the game's deals.
/// </summary>
[Serializable]
public class DealConfiguration
{
	public DeliveryData Delivery;
	public GoldData Gold;
}
