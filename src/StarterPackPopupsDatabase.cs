/*
 * Loads the starter-pack popup configuration from JSON and indexes each popup under every screen
 * it lists. Outside the editor, the loaded data is handed to StarterPackController straight away
 * to restore a running offer. Per screen, it returns the eligible popup with the highest priority
 * and shows it only when the network is up, the store products resolve and the offer meets any
 * cash or gold minimums. The display is recorded once per session.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StarterPackPopupsDatabase : ConfigurationAssetLoader
{
	/// <summary>
	/// Set only after a popup is actually shown; later calls without forceDisplay then report
	/// success without showing again.
	/// </summary>
	private bool seenThisSession;
	/// <summary>
	/// A popup that lists several screens is added to each of their lists.
	/// </summary>
	private Dictionary<ScreenID, List<PopupStatusData>> screenPopups = new Dictionary<ScreenID, List<PopupStatusData>>();

	public StarterPackPopupsDatabase() : base(CSRAssetTypes.configuration_file, "StarterPackPopupsConfiguration")
	{
		Configuration = null;
	}

	public StarterPackPopupsConfiguration Configuration { get; private set; }

	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		Configuration = JsonConverter.DeserializeObject<StarterPackPopupsConfiguration>(assetDataString);
		foreach (var popup in Configuration.PopupsData)
		{
			popup.Initialise();
			for (var i = 0; i < popup.ScreenIDStrings.Count; i++)
			{
				if (!screenPopups.ContainsKey(popup.ScreenIDEnumIndexed(i)))
				{
					screenPopups[popup.ScreenIDEnumIndexed(i)] = new List<PopupStatusData>();
				}
				screenPopups[popup.ScreenIDEnumIndexed(i)].Add(popup);
			}

		}

		// Relies on StarterPackController.Instance already being set by its Awake.
		if (!Application.isEditor)
		{
			StarterPackController.Instance.CheckForActiveOffer(Configuration.PopupsData);
		}
	}

	public List<PopupStatusData> GetStarterPackPopupsForScreen(ScreenID screen)
	{
		if (!screenPopups.ContainsKey(screen))
			return new List<PopupStatusData>();

		// Returns the stored list itself, so changes the caller makes alter the index.
		return screenPopups[screen];
	}

	public List<PopupStatusData> GetEligibleStarterPackPopupsForScreen(ScreenID screen)
	{
		if (!screenPopups.ContainsKey(screen))
			return new List<PopupStatusData>();
		IGameState gs = new GameStateFacade();
		return screenPopups[screen].FindAll(pd => pd.IsEligible(gs));
	}

	public PopupStatusData GetStarterPackPopupDataForScreen(ScreenID screen)
	{
		// With eligible priorities 3 and 5, the priority-5 popup is returned; none eligible gives
		// null.
		var eligiblePopups = GetEligibleStarterPackPopupsForScreen(screen).OrderByDescending(p => p.Priority).ToList();
		return eligiblePopups.Count > 0 ? eligiblePopups[0] : null;
	}

	public PopUp GetStarterPackPopupForScreen(ScreenID screen)
	{
		var data = GetStarterPackPopupDataForScreen(screen);
		return data != null ? data.GetStarterPackPopup() : null;
	}

	public bool ShowStarterPackPopupForScreen(ScreenID screen, bool forceDisplay = false, int minCash = 0, int minGold = 0)
	{
		var data = GetStarterPackPopupDataForScreen(screen);
		if (data == null)
		{
			return false;
		}

		var popup = data.GetStarterPackPopup();
		if (popup == null)
		{
			return false;
		}

		if (!PolledNetworkState.IsNetworkConnected)
		{
			return false;
		}

		if (seenThisSession && forceDisplay == false)
		{
			return true;
		}

		AppStoreProduct product1;
		AppStoreProduct product2;
		AppStoreProduct buttonItem;
		var success = StarterPackPopupController.GetProducts(popup.StarterPackItem1, out product1,
			popup.StarterPackItem2, out product2, popup.StarterPackOfferItem, out buttonItem);
		if (!success)
		{
			return false;
		}

		var cashData = ProductManager.Instance.GetProductWithID(buttonItem.Identifier);
		if (minCash > 0 && cashData.Cash + cashData.BonusCash < minCash ||
		    minGold > 0 && cashData.Gold + cashData.BonusGold < minGold)
		{
			return false;
		}

		if (!PopUpManager.Instance.TryShowPopUp(popup, PopUpManager.ePriority.Objective, null))
		{
			// When the popup manager declines, true is returned without marking the session, so a
			// later call can try again.
			return true;
		}

		seenThisSession = true;
		data.PopupShowSuccess();
		BundleOfferController.Instance.HideOfferIcon();
		return true;
	}

	public bool CheckIfStarterPackAvailable(ScreenID screen)
	{
		// An active bundle offer that has a timer blocks the starter pack.
		if (BundleOfferController.Instance.IsOfferActive() &&
		    BundleOfferController.Instance.ActiveOfferHasTimer())
		{
			return false;
		}

		var popup = GetStarterPackPopupForScreen(screen);
		return popup != null &&
		       PolledNetworkState.IsNetworkConnected &&
		       StarterPackPopupController.CheckAvailability(popup.StarterPackItem1, popup.StarterPackItem2,
			       popup.StarterPackOfferItem);
	}
}
