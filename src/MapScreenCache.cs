using UnityEngine;

/// <summary>
/// Objects of the career map screen, kept for the screen to reach.
/// </summary>
public static class MapScreenCache
{
	public static GameObject FriendsInviteScreenGO;
}
