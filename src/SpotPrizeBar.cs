using System.Collections;
using UnityEngine;

/// <summary>
/// The bar along a multiplayer event's pane on which its spot prizes sit.
/// </summary>
public class SpotPrizeBar : MonoBehaviour
{
	public PackedSprite Bar;
	public float IntroTime = 0.5f;

	private float width;

	/// <summary>
	/// Stretches the bar across the pane in the event's colour.
	/// </summary>
	public void Setup(MultiplayerEventMetadata eventMetadata, float width)
	{
		this.width = width;
		Bar.SetSize(width, Bar.height);
		Bar.SetColor(eventMetadata.Theme.GetSwatch().Primary);
	}

	/// <summary>
	/// The bar grows from nothing to its width over IntroTime seconds.
	/// </summary>
	public void StartIntroAnimation()
	{
		StartCoroutine(Grow());
	}

	private IEnumerator Grow()
	{
		for (float time = 0f; time < IntroTime; time += Time.deltaTime)
		{
			Bar.SetSize(width * time / IntroTime, Bar.height);
			yield return null;
		}
		Bar.SetSize(width, Bar.height);
	}
}
