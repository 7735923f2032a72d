/// <summary>
/// Pairs an integer key with a profile that starts non-null by default.
/// </summary>
public class TutorialBubbleKeyValuePair
{
	public int Key;
	public TutorialBubbleProfileData Value = new TutorialBubbleProfileData();
}
