/// <summary>
/// The real button a DummyTextButton builds: the button and its label.
/// </summary>
public class RuntimeButton : BaseRuntimeControl
{
	public UIButton UIButton { get; private set; }
	public SpriteText Label { get; private set; }

	public RuntimeButton(UIButton button, SpriteText label)
	{
		UIButton = button;
		Label = label;
	}
}
