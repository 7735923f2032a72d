/// <summary>
/// A debug button for tuning the game's balance.
/// </summary>
public abstract class FancyDebugButtonBalancing : FancyDebugButton
{
}
