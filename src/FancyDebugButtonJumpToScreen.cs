/// <summary>
/// A debug button that pushes its screen.
/// </summary>
public abstract class FancyDebugButtonJumpToScreen : FancyDebugButton
{
	public abstract ScreenID GetScreenID();

	public override string GetButtonText()
	{
		return "Jump To " + GetScreenID();
	}

	public override void OnPressed()
	{
		CSRScreenManager.Instance.PushScreen(GetScreenID());
	}
}
