using System;

/// <summary>
/// Events the native plugins raise in the game.
/// </summary>
public static class NativeEvents
{
	public static event Action<string, string> fbDidLoginEvent;

	/// <summary>
	/// The Facebook plugin reports a sign-in, with the session's access token and the user's id.
	/// </summary>
	public static void fbDidLogin(string accessToken, string userID)
	{
		fbDidLoginEvent?.Invoke(accessToken, userID);
	}
}
