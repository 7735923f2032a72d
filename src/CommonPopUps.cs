/// <summary>
/// Popups the game shows from several places.
/// </summary>
public class CommonPopUps
{
	/// <summary>
	/// Offers the tier's cars: confirm goes to the showroom, cancel dismisses.
	/// </summary>
	public PopUp BuyTierCarPopup(eCarTier tier, PopUpButtonAction onDismiss, PopUpButtonAction onShowroom)
	{
		return new PopUp
		{
			Title = "TEXT_POPUPS_BUY_TIER_CAR_TITLE",
			BodyText = "TEXT_POPUPS_BUY_TIER_CAR_BODY_" + tier,
			ConfirmText = "TEXT_BUTTON_SHOWROOM",
			ConfirmAction = onShowroom,
			CancelText = "TEXT_BUTTON_LATER",
			CancelAction = onDismiss,
		};
	}
}
