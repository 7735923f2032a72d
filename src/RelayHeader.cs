using UnityEngine;

/// <summary>
/// The title of the relay results screen: how many legs are run, on the theme's colour.
/// </summary>
public class RelayHeader : MonoBehaviour
{
	public SpriteText Title;
	public SpriteRoot Background;

	public void Setup(int racesDone, int raceCount, Color colour)
	{
		Title.Text = string.Format(LocalisationManager.Translate("TEXT_RELAY_HEADER"), racesDone, raceCount);
		Background.SetColor(colour);
	}

	public void InitHeaderAnim(string clipName)
	{
		AnimationUtils.PlayFirstFrame(GetComponent<Animation>(), clipName);
	}

	public void PlayHeaderAnim(string clipName)
	{
		AnimationUtils.PlayAnim(GetComponent<Animation>(), clipName);
	}

	public void FinishHeaderAnim(string clipName)
	{
		AnimationUtils.PlayLastFrame(GetComponent<Animation>(), clipName);
	}
}
