using Facebook.Unity;

/// <summary>
/// The player's social accounts: Facebook sign-in through the Facebook SDK.
/// </summary>
public class SocialController
{
	public static SocialController Instance { get; private set; }

	public FacebookPermissions FacebookPermissions { get; private set; } = new FacebookPermissions();

	public SocialController()
	{
		Instance = this;
		FB.Init();
	}

	public bool isLoggedIntoFacebook
	{
		get { return FB.IsLoggedIn; }
	}
}
