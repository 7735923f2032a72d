/// <summary>
/// The platform the game runs on. Here it runs on no phone: there is no share sheet, and no Twitter
/// account is signed in.
/// </summary>
public class BasePlatform
{
	public static BasePlatform ActivePlatform { get; private set; }

	/// <summary>
	/// The store this build is made for; a build setting.
	/// </summary>
	public CSRAppStore TargetAppStore { get; set; }

	public BasePlatform()
	{
		ActivePlatform = this;
	}

	public CSRAppStore GetTargetAppStore()
	{
		return TargetAppStore;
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
