/*
 * Shows the player's RP boosts as a scrolling list, split into active and inactive bonuses.
 * OnActivate sizes the fades and list bounds, then fills the list. Update re-gathers the bonuses
 * every 1.5 s. GatherBonuses rebuilds ActiveBonuses and InactiveBonuses and sets BonusesChanged by
 * comparing them with the previous pass; PopulateBoostList clears and rebuilds the VerticalList
 * only when that flag is set. Tapping a row either starts the video-ad reward flow or opens the
 * showroom on the car or cars a car-specific boost applies to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RPBoostScreen : CSRScreen {
	/// <summary>
	/// Update calls RefreshItemLists once this many milliseconds have passed since the last
	/// population, so bonuses are re-gathered at most about every 1.5 s.
	/// </summary>
	private const double ListRefreshIntervalMs = 1500;
	
	/// <summary>
	/// Refilled by each GatherBonuses pass, which first snapshots the old contents for change
	/// detection; OnItemPressed also reads both lists to collect a group's cars.
	/// </summary>
	private List<RPBonus> ActiveBonuses = new List<RPBonus>();
	private List<RPBonus> InactiveBonuses = new List<RPBonus>();

    public SpriteText Title;
	public SpriteText Description;
	public SpriteText EntryFeeText;
	public SpriteText RaceTypeText;
	public PackedSprite RaceTypeIcon;
	public Texture2D BoostTexture;

	public WindowPaneBatched WindowPane;
	public float TopBarHeight;
	public float BottomBarHeight;
	
	/// <summary>
	/// World-space vertical bounds handed to every row's UpdateSize; they are set only in
	/// OnActivate, before the first population.
	/// </summary>
	private Vector3 ListTop;
	private Vector3 ListBottom;
	
	/// <summary>
	/// Starts at the default DateTime, so a refresh is due at once if Update runs before any
	/// population.
	/// </summary>
	private DateTime LastItemRefreshTime = new DateTime();

	public VerticalList BoostList;
	private BoostListItem VideoAdItem;
	/// <summary>
	/// The video-ad unique bonus; it is taken from RPBonusManager.UniqueBonuses, or created and
	/// registered in GatherBonuses when none is found.
	/// </summary>
	private RPBonusAd AdBonus;
	/// <summary>
	/// Awarded state of AdBonus at the last rebuild; GatherBonuses counts a flip in this state as a
	/// change.
	/// </summary>
	private bool WasAdBonusActive;
	/// <summary>
	/// Result of VideoAdAvailable from the previous gather; a flip in it alone forces a rebuild.
	/// </summary>
	private bool WasVideoAdAvailable;
	/// <summary>
	/// Written by GatherBonuses and read by PopulateBoostList; when it is false, the existing rows
	/// are kept untouched.
	/// </summary>
	private bool BonusesChanged;

	public RPBoostScreen() {
	}

	public override ScreenID ID {
		get {
			return ScreenID.RPBoost;
		}
	}
	
	public override void OnActivate(bool zAlreadyOnStack) {
		base.OnActivate(zAlreadyOnStack);

		// Set pinstripes to full-screen
		BoostList.TopFade.width = GUICamera.Instance.ScreenWidth;
		BoostList.TopFade.height = -GUICamera.Instance.ScreenHeight / 4;
		BoostList.BottomFade.width = GUICamera.Instance.ScreenWidth;
		BoostList.BottomFade.height = GUICamera.Instance.ScreenHeight / 4;
		
		BoostList.TopFade.gameObject.SetActive(true);
		BoostList.BottomFade.gameObject.SetActive(true);

		// Show title with the current boost value
        Title.Text = String.Format(LocalisationManager.Translate("TEXT_RPBOOST_TITLE"),(int)(RPBonusManager.NavBarValue() + 0.5f));
		// The text set on Description in the scene serves as the localisation key and is replaced
		// by its translation.
		Description.Text = LocalisationManager.Translate(Description.Text);

		//Move everything down a bit
		BoostList.transform.Translate(0, -0.4f, 0);
		
		// With a window pane, the list spans 90% of the pane's width, centred; a pane 10 units
		// wide gives limits of -4.5 to 4.5. The list bounds sit 0.2 below the pane's top and 0.1
		// above its bottom.
		if (WindowPane != null) {
			// Use width of window pane to set limits of list width
			float width = WindowPane.MiddleRight.transform.position.x - WindowPane.MiddleLeft.transform.position.x;
			
			BoostList.SetXLimits(width * -0.45f, width * 0.45f);
			
			ListTop = WindowPane.TopCenter.transform.position - new Vector3(0, 0.2f, 0);
			ListBottom = WindowPane.BottomCenter.transform.position + new Vector3(0, 0.1f, 0);
		} else {
			// Use window width to set limits of list width (allow some margin from edge)
			float width = GUICamera.Instance.ScreenWidth;
			
			// Without a pane, the list spans 98% of the screen width, and the bounds come from the
			// fade strips set up above.
			BoostList.SetXLimits(width * -0.49f, width * 0.49f);

			ListTop = BoostList.TopFade.transform.position + new Vector3(0, BoostList.TopFade.height * 0.25f, 0);
			ListBottom = BoostList.BottomFade.transform.position - new Vector3(0, BoostList.BottomFade.height, 0);
		}
        
		// Runs after ListTop and ListBottom are set, so rows built now are sized with the right
		// bounds.
		PopulateItemLists();
	}

	public override void OnDeactivate() {
		base.OnDeactivate();
	}
    
	protected override void Update() {
		base.Update();
        //can change while viewing this screen ex: achievements
        Title.Text = String.Format(LocalisationManager.Translate("TEXT_RPBOOST_TITLE"),(int)(RPBonusManager.NavBarValue() + 0.5f));

		// Throttles the gather and change check to the refresh interval, while the row sizes below
		// still update every frame.
		if (CSRDateTime.Now > LastItemRefreshTime.AddMilliseconds(ListRefreshIntervalMs)) {
            RefreshItemLists();
        }
        
		for (int i = 0; i < BoostList.NumItems; i++) {
			BoostListItem item = BoostList.GetItem(i) as BoostListItem;
			item.UpdateSize(ListTop, ListBottom);
        }

		if (VideoAdItem != null) {
			VideoAdItem.UpdateSize(ListTop, ListBottom);
		}
    }

	/// <summary>
	/// Differs from RefreshItemLists only in skipping RPBonusManager.RefreshUI; it is used for the
	/// first fill on activation.
	/// </summary>
	protected void PopulateItemLists() {
		PopulateBoostList();
		BoostList.MarkAllItemsAdded();

		LastItemRefreshTime = CSRDateTime.Now;
	}

	/// <summary>
	/// Takes a cached BoostListItem object and parents it under the list; the component lookup can
	/// return null, which the add helpers check.
	/// </summary>
	private BoostListItem NewListItem() {
		GameObject item = UICacheManager.Instance.GetItem("ListItems/BoostListItem", false);
		
		item.transform.parent = BoostList.transform;

		return item.GetComponent<BoostListItem>();
	}

	private BoostListItem AddBoostItemToList(RPBonus bonus) {
		BoostListItem listItem = NewListItem();
		
		if (listItem != null) {
			listItem.Populate(bonus);
			BoostList.AddItem(listItem);

	        listItem.Tap += OnItemPressed;
	        
	        listItem.gameObject.SetActive(true);
	        listItem.UpdateSize(ListTop, ListBottom);
		}
		
		return listItem;
	}

	/// <summary>
	/// Builds a row from raw display values instead of an RPBonus; it is used for the placeholder
	/// card-bonus row.
	/// </summary>
	private BoostListItem AddFakeBoostItemToList(RP_BONUS_TYPE iconType, string type, string reason, float multiplier) {
		BoostListItem listItem = NewListItem();
		
		if (listItem != null) {
			listItem.Populate(iconType, type, reason, multiplier);
			BoostList.AddItem(listItem);

			listItem.Tap += OnItemPressed;
			
			listItem.gameObject.SetActive(true);
			listItem.UpdateSize(ListTop, ListBottom);
		}
		
		return listItem;
	}

	private void RefreshItemLists() {
		PopulateBoostList();
		BoostList.MarkAllItemsAdded();

		RPBonusManager.RefreshUI();

		LastItemRefreshTime = CSRDateTime.Now;
	}

	/// <summary>
	/// Adds the bonus's car to carList only when its group description equals the tapped group, so
	/// a group's cars are collected from every listed bonus.
	/// </summary>
	private void AddGroupedCar(string group, RPBonus bonus, List<CarInfo> carList)
	{
		if (bonus.MultiplierBonus != null)
		{
			var settings = bonus.MultiplierBonus.RPBoostScreenSettings;
			if (string.Equals(settings.GroupDescription, group))
			{
				var carDbKey = bonus.MultiplierBonus.CarDBKey;
				carList.Add(CarDatabase.Instance.GetCar(carDbKey));
			}
		}
	}

	/// <summary>
	/// The ad row starts the video flow only while the ad bonus is not already awarded. A
	/// car-specific row opens the showroom with the cars of every active bonus and then every
	/// inactive bonus in its group, or with its own car when it has no group. RefreshUI runs for
	/// every tap.
	/// </summary>
	private void OnItemPressed(ListItem zItem) {
		BoostListItem item = (BoostListItem)zItem;
		
		if (zItem == VideoAdItem && !AdBonus.AwardThisBonus()) {
			VideoForRewardsManager.Instance.StartFlow(VideoForRewardConfiguration.eRewardID.VideoForRPBonus);
			RefreshItemLists();
		} else if (item.Bonus != null && item.Bonus.MultiplierBonus != null && item.Bonus.GetBoostType() == RP_BONUS_TYPE.CAR_SPECIFIC_BONUS) { 
			// Show the car the boost applies to and/or a list of all grouped boosts' cars
			var carList = new List<CarInfo>();
			string clickedGroup = item.Bonus.MultiplierBonus.RPBoostScreenSettings.GroupDescription;
			if (clickedGroup != null && clickedGroup.Length > 0)
			{
				ActiveBonuses.ForEach(x => AddGroupedCar(clickedGroup, x, carList));
				InactiveBonuses.ForEach(x => AddGroupedCar(clickedGroup, x, carList));
			}
			else
			{
				var carDbKey = item.Bonus.MultiplierBonus.CarDBKey;
				carList.Add(CarDatabase.Instance.GetCar(carDbKey));
			}
			ShowroomScreen.ShowScreenWithPresetCarList(carList);
		}

		RPBonusManager.RefreshUI();
	}

	/// <summary>
	/// True only off Amazon, below the video cap, with a configured reward above zero and an advert
	/// ready for the configured ad space.
	/// </summary>
	private bool VideoAdAvailable() 
	{
		// amazon policy prevents incentivised advertising
		if (BasePlatform.ActivePlatform.GetTargetAppStore() == CSRAppStore.Amazon)
		{
		    return false;
		}

		// player used all their video ad attempts
		if (VideoForRewardsManager.Instance.VideoAdCapHit(VideoForRewardConfiguration.eRewardID.VideoForRPBonus)) {
			return false;
		}

		VideoForRewardConfiguration config = GameDatabase.Instance.Ad.GetConfiguration(VideoForRewardConfiguration.eRewardID.VideoForRPBonus);
		AdManager.AdSpace adSpace = config.GetAdSpace();
		return VideoForRewardsManager.GetRewardAmount(config) > 0
			&& CSRAdManager.Instance.HasAdvertToDisplay(adSpace);
	}

	/// <summary>
	/// Only car-specific bonuses can be filtered out, apart from null. Such a bonus is dropped if
	/// its car is unknown, kept if the car is the one currently selected, and otherwise dropped if
	/// the car is hidden in the showroom or the boost is not awarded and the car unlocks in a
	/// future season.
	/// </summary>
	private bool ShouldIgnoreBonus(RPBonus bonus) {
		if (bonus == null) {
			return true;
		}

		// Check car-specific bonuses to make sure the car exists, is visible in the showroom, and isn't in the future
		if (bonus.GetBoostType() == RP_BONUS_TYPE.CAR_SPECIFIC_BONUS && bonus.MultiplierBonus != null) {
			var car = CarDatabase.Instance.GetCarOrNull(bonus.MultiplierBonus.CarDBKey);

			if (car == null) {
				return true;
			} else if (PlayerProfileManager.Instance.ActiveProfile.CurrentlySelectedCarDBKey == bonus.MultiplierBonus.CarDBKey) {
				// never hide a boost for your current car
				return false;
			} else {
			    var carUnlocksInFutureEvent = GameDatabase.Instance.Events.IsSeasonFutureEvent(car.CarUnlocksInSeason);
				if (!ShowroomScreen.VisibleInShowroom(car) || (!bonus.AwardThisBonus() && carUnlocksInFutureEvent)) {
				    return true;
				}
			}
		}

		return false;
	}

	private void GatherBonuses()
	{
		var allBonuses = RPBonusManager.Bonuses;
		var uniqueBonuses = RPBonusManager.UniqueBonuses;
		// Snapshots of the last pass; each bonus's new placement is checked against them to decide
		// whether a rebuild is needed.
		var prevActiveBonuses = new HashSet<RPBonus>(ActiveBonuses);
		var prevInactiveBonuses = new HashSet<RPBonus>(InactiveBonuses);
		
		ActiveBonuses.Clear();
		InactiveBonuses.Clear();

		var isVideoAdAvailable = VideoAdAvailable();
		BonusesChanged = WasVideoAdAvailable != isVideoAdAvailable;
		WasVideoAdAvailable = isVideoAdAvailable;
		RPBonus futureEventBonus = null;
		// Starts at the largest TimeSpan so the first future event found always becomes the
		// candidate.
		var futureEventBonusTime = new TimeSpan(Int64.MaxValue);
		var isAnyEventStarted = false;

		foreach (var bonus in allBonuses) {

			if (ShouldIgnoreBonus(bonus)) {
				continue;
			}

			// 0 means not listed, 1 means listed as active, 2 means listed as inactive; the change
			// check below relies on these values.
			var bonusDesignation = 0;
			var window = bonus.GetBonusWindow();

			if (bonus.AwardThisBonus()) {
				// bonus is active
				if (window != null && !window.IsPermanent()) {
					// Any listed bonus with a non-permanent window counts as a started event,
					// which suppresses the upcoming-event row added after the loops.
					isAnyEventStarted = true;
				}
				
				ActiveBonuses.Add(bonus);
				bonusDesignation = 1;

			} else if (bonus.MultiplierBonus == null || !bonus.MultiplierBonus.RPBoostScreenSettings.HiddenUnlessActive) {
				// bonus is not active, is eligible to be awarded, and should not be hidden
                if((window == null || window.IsAbleToAwardBonus())) {
                    InactiveBonuses.Add(bonus);
					bonusDesignation = 2;
					if (window != null && !window.IsPermanent()) {
						isAnyEventStarted = true;
					}
                }
				else if (window != null && bonus.GetBoostType() == RP_BONUS_TYPE.RP_BONUS_EVENT)
				{
					// Only the soonest upcoming event is kept; with events 2 h and 30 min away,
					// the 30-minute one wins, and the strict > keeps the first of two equal times.
					// Candidates skip the change check via continue.
					var timeUntil = window.TimeUntilStart();
					if (timeUntil.CompareTo(TimeSpan.Zero) > 0)
					{
						if (futureEventBonus == null)
						{
							futureEventBonus = bonus;
							futureEventBonusTime = timeUntil;
						}
						else
						{
							if (futureEventBonusTime > timeUntil)
							{
								futureEventBonus = bonus;
								futureEventBonusTime = timeUntil;
							}
						}
						continue;
					}
				}
            }

			// Once a change is found the check stops. For example, a bonus that was inactive last
			// pass and is now awarded hits case 1 and finds itself in prevInactiveBonuses, so the
			// list is rebuilt.
			if (!BonusesChanged) {
				switch (bonusDesignation) {
					case 0: // bonus is not listed
						BonusesChanged = prevActiveBonuses.Contains(bonus) || prevInactiveBonuses.Contains(bonus);
						break;

					case 1: // active bonus is awarded
						BonusesChanged = !prevActiveBonuses.Contains(bonus) || prevInactiveBonuses.Contains(bonus);
						break;

					case 2: // inactive bonus is listed
						BonusesChanged = prevActiveBonuses.Contains(bonus) || !prevInactiveBonuses.Contains(bonus);
						break;
				}
			}
		}

		foreach (var uniqueBonus in uniqueBonuses) {

			if (ShouldIgnoreBonus(uniqueBonus)) {
				continue;
			}

			var bonusDesignation = 0;

			// Check for Ad boost
			if (uniqueBonus.GetBoostType() == RP_BONUS_TYPE.VIDEOAD_BONUS) {
				if (!BonusesChanged) {
					// The first time the ad bonus is seen counts as a change; after that, only a
					// change in its awarded state counts.
					if (AdBonus == null) {
						BonusesChanged = true;
					} else {
						BonusesChanged = WasAdBonusActive != uniqueBonus.AwardThisBonus();
					}
				}
				
				AdBonus = uniqueBonus as RPBonusAd;

				// An unawarded ad bonus is listed only while a video ad can be shown; otherwise it
				// is skipped before the change check.
				if (AdBonus.AwardThisBonus()) {
					ActiveBonuses.Add(AdBonus);
					bonusDesignation = 1;
				} else if (isVideoAdAvailable) {
					InactiveBonuses.Add(AdBonus);
					bonusDesignation = 2;
				} else {
					continue;
				}
			} else if (uniqueBonus.AwardThisBonus()) {
				// active unique bonus
				ActiveBonuses.Add(uniqueBonus);
				bonusDesignation = 1;
			} else if (uniqueBonus.MultiplierBonus == null || !uniqueBonus.MultiplierBonus.RPBoostScreenSettings.HiddenUnlessActive) {
				// inactive unique bonus that should not be hidden
				var window = uniqueBonus.GetBonusWindow();
				if (window == null || window.IsAbleToAwardBonus()) {
					InactiveBonuses.Add(uniqueBonus);
					bonusDesignation = 2;
				}
			}

			if (!BonusesChanged) {
				switch (bonusDesignation) {
					case 0: // bonus is not listed
						BonusesChanged = prevActiveBonuses.Contains(uniqueBonus) || prevInactiveBonuses.Contains(uniqueBonus);
						break;

					case 1: // active bonus is awarded
						BonusesChanged = !prevActiveBonuses.Contains(uniqueBonus) || prevInactiveBonuses.Contains(uniqueBonus);
						break;

					case 2: // inactive bonus is listed
						BonusesChanged = prevActiveBonuses.Contains(uniqueBonus) || !prevInactiveBonuses.Contains(uniqueBonus);
						break;
				}
			}
		}

		// The soonest upcoming event is shown only when no listed bonus has a non-permanent
		// window.
		if (futureEventBonus != null && !isAnyEventStarted)
		{
			InactiveBonuses.Add(futureEventBonus);
		}

		// When no ad bonus exists, one is created with the configured multiplier and registered as
		// a unique bonus, so later passes find it in UniqueBonuses; a rebuild is forced.
		if (AdBonus == null) {
			BonusesChanged = true;
			AdBonus = new RPBonusAd(GameDatabase.Instance.RPBonusConfiguration.VideoAdMultiplier);
			RPBonusManager.AddUniqueBonusObject(AdBonus);
			InactiveBonuses.Add(AdBonus);
		}
	}

	/// <summary>
	/// Rows are added in order: the tappable ad row, inactive bonuses, active bonuses, then the
	/// placeholder card row when needed. Inactive rows and the ad row get specialTextColor on text
	/// and icons; active rows only get the white tint.
	/// </summary>
	private void PopulateBoostList() {
		GatherBonuses();

		if (!BonusesChanged) {
			return;
		}
		
		BoostList.Clear();

		Color nonSpecialTextColor = Color.white;
		Color specialTextColor = new Color(0.43137255f, 0.83137256f, 0.92156863f, 1f);

		if (!AdBonus.AwardThisBonus()) {
			WasAdBonusActive = false;

			// The tappable ad row shows only while a video ad can be shown, never on Amazon builds.
			if (WasVideoAdAvailable && BasePlatform.ActivePlatform.GetTargetAppStore() != CSRAppStore.Amazon)
			{
				VideoAdItem = AddBoostItemToList(AdBonus);
				VideoAdItem.SetColor(Color.white);
				VideoAdItem.SetTextAndIconColors(specialTextColor);
			}
		}
		else {
			WasAdBonusActive = true;
		}

		// Sorts by multiplier, highest first: for x = 1.2 and y = 1.5 the result is 300, so y
		// comes before x. Differences under 0.001 truncate to 0 and count as equal.
		InactiveBonuses.Sort((x, y) => (int)((y.Multiplier - x.Multiplier) * 1000));
		ActiveBonuses.Sort((x, y) => (int)((y.Multiplier - x.Multiplier) * 1000));

		// Bonuses without a multiplier share the empty-string key; a null group description is
		// also treated as ungrouped by the IsNullOrEmpty checks below.
		var inactiveGroupedBonuses = InactiveBonuses.GroupBy(a => a.MultiplierBonus == null ? string.Empty : a.MultiplierBonus.RPBoostScreenSettings.GroupDescription);
		var activeGroupedBonuses = ActiveBonuses.GroupBy(a => a.MultiplierBonus == null ? string.Empty : a.MultiplierBonus.RPBoostScreenSettings.GroupDescription);
		var activeGroups = activeGroupedBonuses.Select(a => a.Key);

		// A named group shows one row, its highest-multiplier bonus, and is left out entirely when
		// the same group has an active bonus. Ungrouped bonuses each get a row, except the ad
		// bonus, which already has its own row at the top.
		foreach (var group in inactiveGroupedBonuses) {
			if (!String.IsNullOrEmpty(group.Key)) {
				if (activeGroups.Contains(group.Key)) {
					continue;
				}

				var listItem = AddBoostItemToList(group.First());
				listItem.SetColor(Color.white);
				listItem.SetTextAndIconColors(specialTextColor);
			}
			else {
				foreach (var bonus in group) {
					if (bonus == AdBonus) {
						continue;
					}

					var listItem = AddBoostItemToList(bonus);
					listItem.SetColor(Color.white);
					listItem.SetTextAndIconColors(specialTextColor);
				}
			}
		}

		// Active named groups also show only their top bonus. An awarded ad bonus becomes
		// VideoAdItem here, so taps on it reach OnItemPressed's ad check.
		foreach (var group in activeGroupedBonuses) {
			if (!String.IsNullOrEmpty(group.Key)) {
				AddBoostItemToList(group.First()).SetColor(nonSpecialTextColor);
			}
			else {
				foreach (var bonus in group) {
					var listItem = AddBoostItemToList(bonus);
					listItem.SetColor(nonSpecialTextColor);

					if (bonus == AdBonus) {
						VideoAdItem = listItem;
					}
				}
			}
		}

		// Add fake boost if there is no active card bonus
		var hasActiveCardBonus = ActiveBonuses.Any(x => x.GetBoostType() == RP_BONUS_TYPE.CARD_BONUS);
		
		if (!hasActiveCardBonus) {
			// The placeholder row formats the prize-card text with a count of 0 and shows a
			// multiplier of 0.
			AddFakeBoostItemToList(RP_BONUS_TYPE.CARD_BONUS, LocalisationManager.Translate("TEXT_RPBOOST_CARDBONUS"), string.Format(LocalisationManager.Translate("TEXT_MULTIPLAYER_PRIZECARDS"),0), 0);
		}
	}
}
