/// <summary>
/// The game's ready-made popups.
/// </summary>
public static class PopUpDatabase
{
	public static CommonPopUps Common { get; } = new CommonPopUps();
}
