/// <summary>
/// A debug button acting on the world tour's progress.
/// </summary>
public abstract class FancyDebugButtonWorldTourCareer : FancyDebugButton
{
}
