using UnityEngine;

/// <summary>
/// A speech bubble with a message, pointing at something on the screen.
/// </summary>
public class BubbleMessage : MonoBehaviour
{
	public enum NippleDir
	{
		UP,
		DOWN,
		LEFT,
		RIGHT,
	}

	/// <summary>
	/// Whether the bubble stays while the garage fades, and where it goes when the garage zooms in.
	/// </summary>
	public bool PersistThroughGarageFade { get; set; }
	public Vector3 GarageFadeZoomInPos { get; set; }

	public void KillNow()
	{
		Destroy(gameObject);
	}
}
