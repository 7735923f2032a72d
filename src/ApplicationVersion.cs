/// <summary>
/// The version of the game's build.
/// </summary>
public static class ApplicationVersion
{
	public static string Current
	{
		get { return typeof(ApplicationVersion).Assembly.GetName().Version.ToString(); }
	}
}
