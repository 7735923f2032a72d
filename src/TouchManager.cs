using UnityEngine;

/// <summary>
/// Touches on the screen's buttons.
/// </summary>
public static class TouchManager
{
	private static int lastButtonFrame = -1;

	/// <summary>
	/// One button acts per frame: the first to ask may, the others are refused.
	/// </summary>
	public static bool AttemptToUseButton()
	{
		if (lastButtonFrame == Time.frameCount)
		{
			return false;
		}
		lastButtonFrame = Time.frameCount;
		return true;
	}
}
