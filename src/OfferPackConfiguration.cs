using System.Collections.Generic;

/// <summary>
/// Config file for offer pack limitations
/// </summary>
[System.Serializable]
public class OfferPackConfiguration
{
	/// <summary>
	/// List of offer data that contains localisation token references and requirements
	/// </summary>
	public List<OfferPackData> Offers = new List<OfferPackData>();
}
