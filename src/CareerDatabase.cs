using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Loads the career configuration and answers about its events.
/// </summary>
public class CareerDatabase : ConfigurationAssetLoader
{
	public CareerConfiguration Configuration { get; private set; } = new CareerConfiguration();

	public Dictionary<int, RaceEventData> RaceEventsById { get; private set; } = new Dictionary<int, RaceEventData>();

	public CareerDatabase() : base(CSRAssetTypes.configuration_file, "CareerConfiguration")
	{
	}

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		Configuration = JsonConverter.DeserializeObject<CareerConfiguration>(assetDataString);
		Configuration.CareerRaceEvents.Link();
		RaceEventsById = Configuration.CareerRaceEvents.Tiers
			.SelectMany(tier => tier.Groups)
			.SelectMany(group => group.RaceEvents)
			.ToDictionary(raceEvent => raceEvent.EventID);
	}

	/// <summary>
	/// The world tour opens once every tier 5 event is completed.
	/// </summary>
	public bool IsWorldTourUnlocked()
	{
		TierEvents tier5 = Configuration.CareerRaceEvents.Tier5;
		return tier5.Groups.All(group => group.NumEventsComplete() == group.NumOfEvents());
	}
}
