using System;
using UnityEngine;

/// <summary>
/// A sprite that fades in from clear when told to.
/// </summary>
public class FadeInSprite : SimpleSprite
{
	public float FadeTime = 0.5f;

	public void StartFade()
	{
		SetColor(new Color(color.r, color.g, color.b, 0f));
	}

	void Update()
	{
		if (color.a < 1f)
		{
			SetColor(new Color(color.r, color.g, color.b, Math.Min(1f, color.a + Time.deltaTime / FadeTime)));
		}
	}
}
