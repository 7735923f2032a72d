using System;

/// <summary>
/// An account the player signed in with.
/// </summary>
[Serializable]
public class UserAccount
{
	public string Username { get; set; }
}
