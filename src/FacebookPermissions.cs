using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;

/// <summary>
/// The permissions the player granted the game on Facebook.
/// </summary>
public class FacebookPermissions
{
	/// <summary>
	/// True when the player is signed in and granted every permission listed.
	/// </summary>
	public bool Granted(List<string> permissions)
	{
		return FB.IsLoggedIn && permissions.All(AccessToken.CurrentAccessToken.Permissions.Contains);
	}
}
