using System;
using Facebook.Unity;

/// <summary>
/// The player's social accounts: Facebook sign-in through the Facebook SDK, and Twitter.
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
}
