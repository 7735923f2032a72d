/// <summary>
/// The game's ad manager. At start it takes on the providers that the boot kill switches leave on.
/// </summary>
public class CSRAdManager : AdManager
{
	public static CSRAdManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		KillSwitchDatabase killSwitches = GameDatabase.Instance.KillSwitches;
		if (!killSwitches.IsSwitchedOffAtBootTime(KillSwitchDatabase.KS_ADS_UNITY))
		{
			providers.Add(new UnityAdsInterface());
		}
		if (!killSwitches.IsSwitchedOffAtBootTime(KillSwitchDatabase.KS_ADS_MOPUB))
		{
			providers.Add(new MoPubAdsInterface());
		}
		PrecacheAll();
	}
}
