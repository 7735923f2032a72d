using UnityEngine;

/// <summary>
/// Scales targets relative to the screen. Used to scale stuff that's sized based on the design size
/// so that it sits nice at different screen resolutions.
/// </summary>
public class ScreenRelativeScaler : MonoBehaviour
{
	public enum Axis
	{
		Horizontal,
		Vertical,
	}

	public ScreenRelativeScaleTarget[] Targets;
	public Axis RelativeTo = Axis.Vertical;
	public float MinimumScale = 1f;
	/// <summary>
	/// What percentage of the screen should the target be.
	/// </summary>
	public float TargetPercentage = 0.2f;
	/// <summary>
	/// Snap to 4% increments.
	/// </summary>
	const float Increment = 0.04f;
	public Vector2 MaximumSquash;

	void Awake()
	{
		float screenWidth = GUICamera.Instance.ScreenWidth;
		float screenHeight = GUICamera.Instance.ScreenHeight;
		// Height over width in x, width over height in y.
		Vector2 screenRatios = new Vector2( screenHeight / screenWidth, screenWidth / screenHeight );

		foreach ( ScreenRelativeScaleTarget target in Targets )
		{
			float screenDistance, targetDistance;
			if ( RelativeTo == Axis.Vertical )
			{
				targetDistance = target.Height;
				screenDistance = screenHeight;
			}
			else
			{
				targetDistance = target.Width;
				screenDistance = screenWidth;
			}

			// Example: 0.2 of a 768 screen over a 100 target is 1.536, rounded up to 1.56.
			float calculatedScale = TargetPercentage * screenDistance / targetDistance;
			// Rounds up to the next multiple of Increment, never down.
			float scale = Increment * Mathf.Ceil( calculatedScale / Increment );
			// Never below the configured minimum; the squash caps below may still lower it.
			scale = Mathf.Max( scale, MinimumScale );

			// apply maxsquash to x and y separately using screen ratios
			ConstrainScale( ref scale, screenRatios.x, MaximumSquash.x );
			// Both caps run in turn, so the second can lower the first's result.
			ConstrainScale( ref scale, screenRatios.y, MaximumSquash.y );

			target.gameObject.transform.localScale = new Vector3( scale, scale, 1f );
		}
	}

	/// <summary>
	/// Caps scale so scale times ratio stays at most maxRatio.
	/// </summary>
	private void ConstrainScale( ref float scale, float ratio, float maxRatio )
	{
		if ( ( scale * ratio ) > maxRatio )
		{
			scale = maxRatio / ratio;
		}
	}
}
