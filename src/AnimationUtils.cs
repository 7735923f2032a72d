using UnityEngine;

/// <summary>
/// Plays the legacy animations of the interface.
/// </summary>
public static class AnimationUtils
{
	/// <summary>
	/// Plays the default clip from its start.
	/// </summary>
	public static void PlayAnim(Animation animation)
	{
		animation.Stop();
		animation.Play();
	}

	/// <summary>
	/// Plays the clip from its start.
	/// </summary>
	public static void PlayAnim(Animation animation, string clipName)
	{
		animation.Rewind(clipName);
		animation.Play(clipName);
	}

	/// <summary>
	/// Poses the object at the clip's first frame, without playing it.
	/// </summary>
	public static void PlayFirstFrame(Animation animation, string clipName)
	{
		Pose(animation, clipName, false);
	}

	/// <summary>
	/// Poses the object at the clip's last frame, without playing it or delivering its events.
	/// </summary>
	public static void PlayLastFrame(Animation animation, string clipName)
	{
		Pose(animation, clipName, true);
	}

	private static void Pose(Animation animation, string clipName, bool atEnd)
	{
		AnimationState state = animation[clipName];
		if (state == null)
		{
			return;
		}
		state.enabled = true;
		state.time = atEnd ? state.length : 0f;
		animation.Sample();
		state.enabled = false;
	}
}
