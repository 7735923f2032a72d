/// <summary>
/// A filter of the debug menu that a button can be listed under.
/// </summary>
public class FancyDebugButtonFilter
{
}
