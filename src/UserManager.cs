using System;

/// <summary>
/// The player's account with the game's server. Sign-in is a service: nobody is signed in until it
/// reports an account.
/// </summary>
public class UserManager
{
	public static UserManager Instance { get; private set; }

	public static event Action LoggedInEvent;

	public UserAccount currentAccount { get; private set; }

	public bool isLoggedIn
	{
		get { return currentAccount != null; }
	}

	public UserManager()
	{
		Instance = this;
	}

	/// <summary>
	/// The server accepted the account: it becomes the current one, and the listeners hear of it.
	/// </summary>
	public void OnLoggedIn(UserAccount account)
	{
		currentAccount = account;
		LoggedInEvent?.Invoke();
	}
}
