using System;

/// <summary>
/// The game's side of the social networks.
/// </summary>
public class SocialController
{
	public static SocialController Instance { get; private set; }

	/// <summary>
	/// Twitter's answer to whether the player's account follows the game's.
	/// </summary>
	public event Action<bool> DoesTwitterUserFollowUsEvent;

	public SocialController()
	{
		Instance = this;
	}

	public void OnDoesTwitterUserFollowUs(bool follows)
	{
		DoesTwitterUserFollowUsEvent?.Invoke(follows);
	}
}
