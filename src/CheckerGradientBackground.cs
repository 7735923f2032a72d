/// <summary>
/// The checked, gradient-shaded backdrop behind the screens; each screen sets how far it fades.
/// </summary>
public class CheckerGradientBackground
{
	public float Fade { get; private set; }

	public void SetFade(float fade)
	{
		Fade = fade;
	}
}
