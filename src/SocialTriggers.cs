/// <summary>
/// What the player is prompted to share.
/// </summary>
public enum SocialTriggers
{
	None,
	InternationalCarAward,
	InternationalLiveryAward,
	LiveryAward,
}
