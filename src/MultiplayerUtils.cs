using UnityEngine;

/// <summary>
/// What multiplayer's screens share.
/// </summary>
public static class MultiplayerUtils
{
	/// <summary>
	/// The colour of multiplayer's screens.
	/// </summary>
	public static Color GetMultiplayerColor()
	{
		return new Color(0f, 0.6f, 1f, 1f);
	}
}
