/*
 * Serializable prize record; EventID and SpotPrizeID are excluded from serialization and start at
 * -1.
 */
using System;

[Serializable]
public class SpotPrizeDetails
{
	#region Serialized Variables

	public string Car = string.Empty;
	public string Livery = string.Empty;
	
	public int Quantity;
	public float FloatQuantity;
	public int Duration;

	#endregion
	#region Non Serialized Variables
	
	[NonSerialized]
	public int EventID = -1;
	
	[NonSerialized]
	public int SpotPrizeID = -1;

	#endregion

}
