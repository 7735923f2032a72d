using UnityEngine;

/// <summary>
/// The camera that draws the UI; reports the screen size in pixels.
/// </summary>
public class GUICamera : MonoBehaviour
{
	public static GUICamera Instance { get; private set; }

	public float ScreenWidth
	{
		get { return Screen.width; }
	}

	public float ScreenHeight
	{
		get { return Screen.height; }
	}

	void Awake()
	{
		Instance = this;
	}
}
