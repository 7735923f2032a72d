/// <summary>
/// The game's configuration databases, created and loaded together at start.
/// </summary>
public class GameDatabase
{
	public static GameDatabase Instance { get; private set; }

	public KillSwitchDatabase KillSwitches { get; private set; }
	public FlowConditionsDatabase FlowConditions { get; private set; }
	public LegalDatabase Legal { get; private set; }
	public DealDatabase Deal { get; private set; }
	public EventsDatabase Events { get; private set; }
	public CareerDatabase Career { get; private set; }
	public OfferPackDatabase OfferPacks { get; private set; }
	public CarePackagesDatabase CarePackages { get; private set; }
	public RPBonusDatabase RPBonuses { get; private set; }
	public AdDatabase Ad { get; private set; }

	/// <summary>
	/// Forwards to the RP bonus database, so it changes when that database loads.
	/// </summary>
	public RPBonusConfiguration RPBonusConfiguration
	{
		get { return RPBonuses.Configuration; }
	}

	public FriendsDatabase Friends { get; private set; }

	/// <summary>
	/// Read through Career on each access, so callers see the configuration that the latest Career
	/// load put in place.
	/// </summary>
	public CareerConfiguration CareerConfiguration
	{
		get { return Career.Configuration; }
	}

	/// <summary>
	/// Sets Instance before building the databases; nothing is read here, so the databases hold
	/// their initial values until Load runs.
	/// </summary>
	public GameDatabase()
	{
		Instance = this;
		KillSwitches = new KillSwitchDatabase();
		FlowConditions = new FlowConditionsDatabase();
		Legal = new LegalDatabase();
		Deal = new DealDatabase();
		Events = new EventsDatabase();
		Career = new CareerDatabase();
		OfferPacks = new OfferPackDatabase();
		CarePackages = new CarePackagesDatabase();
		RPBonuses = new RPBonusDatabase();
		Ad = new AdDatabase();
		Friends = new FriendsDatabase();
	}

	/// <summary>
	/// Each loader runs in the array's order; one whose asset is missing logs an error, keeps its
	/// values, and the loop carries on.
	/// </summary>
	public void Load()
	{
		foreach (ConfigurationAssetLoader loader in new ConfigurationAssetLoader[] { KillSwitches, FlowConditions, Legal, Deal, Events, Career, OfferPacks, RPBonuses, Ad, Friends })
		{
			loader.Load();
		}
	}
}
