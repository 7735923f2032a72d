using System;

/// <summary>
/// The game's side of Game Center. Sign-in is a service: nobody is authenticated until it reports a
/// player.
/// </summary>
public class GameCenterController
{
	public static GameCenterController Instance { get; private set; }

	public event Action PlayerAuthenticatedEvent;

	public GameCenterController()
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
