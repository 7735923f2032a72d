/// <summary>
/// Popups about multiplayer events.
/// </summary>
public static class EventUtilities
{
	/// <summary>
	/// The player gets no cancel choice: only confirm text and action are set, so onConfirm is the
	/// popup's one response.
	/// </summary>
	public static void ShowMPEventEndedPopUp(PopUpButtonAction onConfirm)
	{
		PopUpManager.Instance.TryShowPopUp(new PopUp
		{
			Title = "TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_TITLE",
			BodyText = "TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_BODY",
			ConfirmText = "TEXT_BUTTON_OK",
			ConfirmAction = onConfirm,
		});
	}
}
