using System;

/// <summary>
/// The game's side of Google Play Games. Sign-in is a service: nobody is authenticated until it
/// reports a player.
/// </summary>
public class GooglePlayGamesController
{
	public static GooglePlayGamesController Instance { get; private set; }

	public event Action PlayerAuthenticatedEvent;

	public GooglePlayGamesController()
	{
		Instance = this;
	}

	/// <summary>
	/// The service authenticated the player.
	/// </summary>
	public void OnPlayerAuthenticated()
	{
		PlayerAuthenticatedEvent?.Invoke();
	}
}
