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

	/// <summary>
	/// A popup told by the stargazer.
	/// </summary>
	public void ShowStargazerPopup(string titleKey, string bodyKey, PopUpButtonAction onConfirm, bool bodyAlreadyTranslated)
	{
		PopUpManager.Instance.TryShowPopUp(new PopUp
		{
			Title = titleKey,
			BodyText = bodyKey,
			BodyAlreadyTranslated = bodyAlreadyTranslated,
			ConfirmText = "TEXT_BUTTON_OK",
			ConfirmAction = onConfirm,
			BundledGraphicPath = "Characters/Stargazer",
		});
	}
}
