/// <summary>
/// The platform the game runs on.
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
}
