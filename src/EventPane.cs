using UnityEngine;

/// <summary>
/// The career map's pane describing the event picked.
/// </summary>
public class EventPane : MonoBehaviour
{
	/// <summary>
	/// The pane's width without the margin around it.
	/// </summary>
	public float PaneWidthTight;
}
