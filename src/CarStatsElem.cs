using UnityEngine;

/// <summary>
/// A car's class and performance index.
/// </summary>
public class CarStatsElem : MonoBehaviour
{
	public SpriteText TierText;
	public SpriteText PPText;

	public void Set(eCarTier tier, int ppIndex)
	{
		TierText.Text = ((int)tier + 1).ToString();
		PPText.Text = ppIndex.ToString();
	}
}
