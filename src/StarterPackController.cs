/*
 * Finds the first configured starter-pack popup that the player has already seen, whose validity
 * window from that first sighting has not yet ended, and that is eligible for the current game
 * state. It then turns that popup into the active timed offer, with a bubble message and an offer
 * icon. Awake adds the workshop and manufacturer screens to the bubble-message screens and
 * publishes the instance that the popups database calls once its configuration has loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarterPackController : BaseIAPOffersController
{
	public static StarterPackController Instance { get; private set; }

	private void Awake()
	{
		ValidBubbleMessageScreens.Add(ScreenID.Workshop);
		ValidBubbleMessageScreens.Add(ScreenID.Manufacturer);
		Instance = this;
	}

	public void CheckForActiveOffer(List<PopupStatusData> PopupsData)
	{
		if (PopupsData == null)
		{
			return;
		}
		var currentProfile = PlayerProfileManager.Instance.ActiveProfile;
		foreach (var popup in PopupsData)
		{
			var popupSeenCount = currentProfile.GetPopupSeenCount(popup.ID);
			// Popups never shown have no first-seen time to count the validity window from, so
			// they are skipped.
			if (popupSeenCount < 1)
			{
				continue;
			}
			var startTime = PlayerProfileManager.Instance.ActiveProfile.GetPopupFirstSeenTime(popup.ID);
			var expiryTime = startTime.Add(popup.Popup.StarterPackValidityDuration);
			// With a 48-hour duration first seen 30 hours ago, 18 hours remain and the offer is
			// kept; first seen 50 hours ago it is minus 2 hours and skipped.
			var validityRemaining = expiryTime.Subtract(CSRDateTime.UtcNow);

			if (validityRemaining < TimeSpan.Zero)
			{
				continue;
			}

			IGameState gameState = new GameStateFacade();
			if (!popup.IsEligible(gameState))
			{
				continue;
			}

			SetupOffer(popup.ID, popup.Popup.StarterPackValidityDuration, popup.Popup.StarterPackOfferItem);
			StartBubbleMessage();
			DisplayOfferIcon();
			// Only the first qualifying popup in list order becomes the offer.
			break;
		}
	}

	public override void CleanUp()
	{
		if (CSRScreenManager.Instance.CurrentScreen == ScreenID.ShopOverview)
		{
			var screen = (CSRScreenManager.Instance.ActiveCSRScreen as ShopOverviewScreen);
			if (screen != null)
			{
				screen.SetOfferButtons(true, false, false);
			}
		}

		HideOfferIcon();
	}

	public void SetupOffer(int ID, TimeSpan ValidityDuration, string OfferItem)
	{
		StarterPackController.Instance.ValidityDuration = ValidityDuration;
		StarterPackController.Instance.FirstSeenTime = PlayerProfileManager.Instance.ActiveProfile.GetPopupFirstSeenTime(ID);
		StarterPackController.Instance.OfferItem = OfferItem;
	}
}
