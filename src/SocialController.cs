/// <summary>
/// The game's side of the social networks: what the player is prompted to share.
/// </summary>
public class SocialController
{
	public static SocialController Instance { get; private set; }

	public SocialController()
	{
		Instance = this;
	}

	/// <summary>
	/// Twitter is off while its runtime kill switch is set.
	/// </summary>
	public static bool TwitterIsDisabled
	{
		get { return GameDatabase.Instance.KillSwitches.IsSwitchedOffAtRuntime(KillSwitchDatabase.KS_TWITTER); }
	}

	public SocialTriggers CurrentSocialNag { get; private set; }

	/// <summary>
	/// What the prompt shares, such as the name of the car won.
	/// </summary>
	public string CurrentSocialNagText { get; private set; }

	public void SetNewSocialNagTrigger(SocialTriggers trigger, string text)
	{
		CurrentSocialNag = trigger;
		CurrentSocialNagText = text;
	}

	public void ClearSocialNagTrigger()
	{
		SetNewSocialNagTrigger(SocialTriggers.None, null);
	}
}
