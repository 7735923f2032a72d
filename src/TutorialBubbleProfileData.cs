/// <summary>
/// What the profile keeps of one tutorial bubble.
/// </summary>
public class TutorialBubbleProfileData
{
}
