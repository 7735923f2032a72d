using UnityEngine;

/// <summary>
/// The device the game runs on.
/// </summary>
public class BaseDevice
{
	public static BaseDevice ActiveDevice { get; private set; }

	public BaseDevice()
	{
		ActiveDevice = this;
	}

	/// <summary>
	/// In pixels.
	/// </summary>
	public int GetScreenWidth()
	{
		return Screen.width;
	}

	public int GetScreenHeight()
	{
		return Screen.height;
	}
}
