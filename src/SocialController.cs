using System;
using Facebook.Unity;

/// <summary>
/// The player's social accounts: Facebook sign-in through the Facebook SDK, Twitter, and what the
/// player is prompted to share.
/// </summary>
public class SocialController
{
	public static SocialController Instance { get; private set; }

	public FacebookPermissions FacebookPermissions { get; private set; } = new FacebookPermissions();

	/// <summary>
	/// Twitter's answer to whether the player's account follows the game's.
	/// </summary>
	public event Action<bool> DoesTwitterUserFollowUsEvent;

	public SocialController()
	{
		Instance = this;
		FB.Init();
	}

	public bool isLoggedIntoFacebook
	{
		get { return FB.IsLoggedIn; }
	}

	public void OnDoesTwitterUserFollowUs(bool follows)
	{
		DoesTwitterUserFollowUsEvent?.Invoke(follows);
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
