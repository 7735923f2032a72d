/// <summary>
/// How far the player is through a tier's crew battle.
/// </summary>
public enum BossChallengeStateEnum
{
	NOT_STARTED,
	IN_PROGRESS,
	FINISHED,
}
