// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity), its sign-in only. No Facebook
// is reached: after Init nobody is signed in; a log-in signs in at once and grants the permissions
// asked for.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions)
		{
			AccessToken.CurrentAccessToken = new AccessToken { Permissions = new List<string>(permissions) };
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public List<string> Permissions { get; internal set; }
	}
}
