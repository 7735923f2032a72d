/// <summary>
/// The device the game runs on. Here it runs on no phone: there is no share sheet, and no Twitter
/// account is signed in.
/// </summary>
public class BasePlatform
{
	public static BasePlatform ActivePlatform { get; private set; }

	public BasePlatform()
	{
		ActivePlatform = this;
	}

	public bool UsesNativeSharing()
	{
		return false;
	}

	public bool CanSendTweet()
	{
		return false;
	}
}
