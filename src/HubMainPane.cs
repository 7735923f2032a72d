using UnityEngine;

/// <summary>
/// The main pane of a multiplayer hub screen.
/// </summary>
public class HubMainPane : MonoBehaviour
{
	public float Width;
}
