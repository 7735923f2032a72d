using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage's cameras: zoomed on the car, or the prize view, which taps do not move while suppressed.
/// </summary>
public class GarageCameraManager : MonoBehaviour
{
	public static GarageCameraManager Instance { get; private set; }

	public bool SuppressZoomView { get; set; }
	public bool SuppressAutoCams { get; set; }
	public bool ShowingSeasonPrize { get; private set; }

	private readonly List<UIButton> ignoredButtons = new List<UIButton>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Taps on the button are the button's, not the camera's.
	/// </summary>
	public void IgnoreButtonRegion(UIButton button)
	{
		if (!ignoredButtons.Contains(button))
		{
			ignoredButtons.Add(button);
		}
	}

	public void SwitchToSeasonPrizeCamera()
	{
		ShowingSeasonPrize = true;
	}

	public void SwitchToZoomedCameras()
	{
		ShowingSeasonPrize = false;
	}
}
