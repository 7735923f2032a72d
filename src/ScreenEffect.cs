using UnityEngine;

/// <summary>
/// An effect laid over the whole screen, such as a vignette.
/// </summary>
public class ScreenEffect : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
