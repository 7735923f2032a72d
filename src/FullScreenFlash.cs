using UnityEngine;

/// <summary>
/// A flash over the whole screen, played by its animation.
/// </summary>
public class FullScreenFlash : MonoBehaviour
{
	public void StartFlashAnimation()
	{
		AnimationUtils.PlayAnim(GetComponent<Animation>());
	}
}
