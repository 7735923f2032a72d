using UnityEngine;

/// <summary>
/// A leg's number on the relay results screen.
/// </summary>
public class RelayRaceNumber : MonoBehaviour
{
	public SpriteText NumberText;

	/// <summary>
	/// Shows the leg's number, counted from one.
	/// </summary>
	public void Setup(int raceIndex, int racesDone, int raceCount)
	{
		NumberText.Text = (raceIndex + 1).ToString();
	}

	public void InitNumberAnim(string clipName)
	{
		AnimationUtils.PlayFirstFrame(GetComponent<Animation>(), clipName);
	}

	public void PlayNumberAnim(string clipName)
	{
		AnimationUtils.PlayAnim(GetComponent<Animation>(), clipName);
	}

	public void FinishNumberAnim(string clipName)
	{
		AnimationUtils.PlayLastFrame(GetComponent<Animation>(), clipName);
	}
}
