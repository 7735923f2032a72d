/// <summary>
/// The bonus earned by watching a video: awarded while the boost that video earned runs.
/// </summary>
public class RPBonusAd : RPBonus
{
	public RPBonusAd(float multiplier)
	{
		Type = RP_BONUS_TYPE.VIDEOAD_BONUS;
		Multiplier = multiplier;
	}

	public override bool AwardThisBonus()
	{
		return CSRDateTime.UtcNow < PlayerProfileManager.Instance.ActiveProfile.VideoForRPBonusEndTime;
	}
}
