using System;
using UnityEngine;

/// <summary>
/// Pictures of the screen for the player to share.
/// </summary>
public class ScreenshotCapture
{
	public static ScreenshotCapture Instance { get; private set; }

	/// <summary>
	/// The last picture taken; blank, as nothing is drawn here.
	/// </summary>
	public Texture2D LastScreenshot { get; private set; }

	public ScreenshotCapture()
	{
		Instance = this;
	}

	/// <summary>
	/// Takes the picture, then calls onComplete. No platform here can tweet (BasePlatform.CanSendTweet),
	/// so the picture is only kept.
	/// </summary>
	public void CaptureAndTweetIfPossible(string text, Action onComplete)
	{
		LastScreenshot = new Texture2D(Screen.width, Screen.height);
		onComplete();
	}
}
