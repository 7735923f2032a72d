/*
 * Loads the offer pack configuration from its asset's JSON, initialises each offer's requirements,
 * and on request filters the offers by them against a new GameStateFacade.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Loads the offer packs and answers which are offered now.
/// </summary>
public class OfferPackDatabase : ConfigurationAssetLoader
{
	public OfferPackConfiguration Configuration { get; private set; } = new OfferPackConfiguration();

	public OfferPackDatabase() : base(CSRAssetTypes.configuration_file, "OfferPackConfiguration")
	{
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		Configuration = JsonConverter.DeserializeObject<OfferPackConfiguration>(assetDataString);
		// Each offer's requirements are initialised as they load, ahead of any IsEligible check on
		// them.
		Configuration.Offers.ForEach(offer => offer.Requirements.Initialise());
	}

	public List<OfferPackData> GetEligibleOfferPacks()
	{
		GameStateFacade gameState = new GameStateFacade();
		return Configuration.Offers.Where(offer => offer.Requirements.IsEligible(gameState)).ToList();
	}
}
