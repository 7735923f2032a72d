/*
 * Checks three widgets built directly in the scene: screen-relative scaling of a target with
 * squash caps, the spot prize bar sizing its middle to its text, and the Tapjoy binding installed
 * at boot.
 */
using UnityEngine;
using Xunit;

public class WidgetTests : SceneTest
{
	[Fact]
	public void ScalerScalesTargetsToTheScreenAndAppliesSquashCaps()
	{
		new GameObject("Boot").AddComponent<GameStart>();
		ScreenRelativeScaleTarget target = new GameObject("Target").AddComponent<ScreenRelativeScaleTarget>();
		target.Height = 100f;
		GameObject holder = new GameObject("Scaler");
		// The holder stays inactive while the scaler is set up, so Targets and MaximumSquash are
		// in place when activation runs it.
		holder.SetActive(false);
		ScreenRelativeScaler scaler = holder.AddComponent<ScreenRelativeScaler>();
		scaler.Targets = new[] { target };
		scaler.MaximumSquash = new Vector2(10f, 10f);
		holder.SetActive(true);
		Assert.Equal(1.56f, target.transform.localScale.x, 3);

		GameObject capped = new GameObject("Capped");
		capped.SetActive(false);
		// The second scaler reuses the same target, so its result replaces the first one's scale.
		scaler = capped.AddComponent<ScreenRelativeScaler>();
		scaler.Targets = new[] { target };
		scaler.MaximumSquash = new Vector2(0.5f, 10f);
		capped.SetActive(true);
		Assert.Equal(0.5f / 0.75f, target.transform.localScale.y, 3);
	}

	[Fact]
	public void SpotPrizeBarSizesTheMiddleToTheText()
	{
		SpotPrizeBarBox box = new GameObject("Bar").AddComponent<SpotPrizeBarBox>();
		box.Content = new GameObject("Text").AddComponent<SpriteText>();
		box.Content.characterSize = 20f;
		box.Left = new GameObject("Left").AddComponent<PackedSprite>();
		box.Middle = new GameObject("Middle").AddComponent<PackedSprite>();
		box.Right = new GameObject("Right").AddComponent<PackedSprite>();
		box.Padding = 20f;
		// The middle is expected at 120 for five characters at size 20 with padding 20, and the
		// end caps sit at half that width on either side, -60 and 60.
		box.SetText("abcde");
		Assert.Equal(120f, box.Middle.width);
		Assert.Equal(-60f, box.Left.transform.localPosition.x);
		Assert.Equal(60f, box.Right.transform.localPosition.x);
	}

	[Fact]
	public void TapjoyInitInstallsTheBindingAndTheSampleHasNoUser()
	{
		new GameObject("Boot").AddComponent<GameStart>();
		Assert.True(TapjoyUnity.Internal.ApiBindingAndroid.Installed);
		Assert.Equal(string.Empty, new TapjoyUnity.TapjoyCallbacksSample().GetFyberUserId());
	}
}
