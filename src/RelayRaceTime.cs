using System.Globalization;
using UnityEngine;

/// <summary>
/// A time on the relay results screen: a leg's or a total, with the difference it can show instead.
/// </summary>
public class RelayRaceTime : MonoBehaviour
{
	/// <summary>
	/// Time shows the time and Difference the difference; New shows the time once revealed.
	/// </summary>
	public enum TimeState
	{
		New,
		Time,
		Difference,
	}

	public SpriteText TimeText;

	private float time;
	private float difference;

	/// <summary>
	/// The flag asks for nothing more here.
	/// </summary>
	public void Setup(float time, float difference, TimeState state, bool flag)
	{
		this.time = time;
		this.difference = difference;
		SwitchState(state);
	}

	/// <summary>
	/// A time not yet set (0) shows as dashes.
	/// </summary>
	public void SwitchState(TimeState state)
	{
		float shown = state == TimeState.Difference ? difference : time;
		TimeText.Text = shown > 0f ? shown.ToString("0.000", CultureInfo.InvariantCulture) : "----";
	}

	public void InitTimeAnim(string clipName)
	{
		AnimationUtils.PlayFirstFrame(GetComponent<Animation>(), clipName);
	}

	public void PlayTimeAnim(string clipName)
	{
		AnimationUtils.PlayAnim(GetComponent<Animation>(), clipName);
	}

	public void FinishTimeAnim(string clipName)
	{
		AnimationUtils.PlayLastFrame(GetComponent<Animation>(), clipName);
	}
}
