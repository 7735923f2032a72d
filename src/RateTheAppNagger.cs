/// <summary>
/// Asks the player to rate the game, once per trigger.
/// </summary>
public static class RateTheAppNagger
{
	public static void TryShowPrompt(RateTheAppTrigger trigger)
	{
		PlayerProfile profile = PlayerProfileManager.Instance.ActiveProfile;
		if (profile.RateTheAppTriggersShown.Contains(trigger))
		{
			return;
		}
		bool shown = PopUpManager.Instance.TryShowPopUp(new PopUp
		{
			Title = "TEXT_POPUPS_RATE_APP_TITLE",
			BodyText = "TEXT_POPUPS_RATE_APP_BODY",
			ConfirmText = "TEXT_BUTTON_RATE",
			CancelText = "TEXT_BUTTON_LATER",
		});
		if (shown)
		{
			profile.RateTheAppTriggersShown.Add(trigger);
		}
	}
}
