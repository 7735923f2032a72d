/*
 * Drives the debug-menu buttons and the event-pane restrictions against a booted game. A button is
 * pressed through OnPressed or drawn by a Menu component whose OnGUI pass fills GUI.Drawn, which
 * the helpers search by kind or text. Restrictions are built from career events by id or from
 * JSON, and checked through IsRestrictionActive, the lines they add to a fresh bubble, and the
 * popup and screen their button leads to.
 */
using System.Linq;
using EventPaneRestriction;
using UnityEngine;
using Xunit;

public class DebugAndRestrictionTests : SceneTest
{
	public DebugAndRestrictionTests()
	{
		Boot();
	}

	/// <summary>The debug menu's part: draws the open button in each frame's GUI pass.</summary>
	private class Menu : MonoBehaviour
	{
		public FancyDebugButton Button;
		public readonly GUIStyle Style = new GUIStyle();

		void OnGUI()
		{
			Button.OnGUI(Style);
		}
	}

	/// <summary>
	/// Runs one frame after adding the component so the button has drawn once and GUI.Drawn holds
	/// its controls.
	/// </summary>
	private static Menu Open(FancyDebugButton button)
	{
		Menu menu = new GameObject("DebugMenu").AddComponent<Menu>();
		menu.Button = button;
		Frames(1);
		return menu;
	}

	/// <summary>
	/// Controls are counted in draw order within their kind; ElementAt throws when fewer than nth +
	/// 1 were drawn.
	/// </summary>
	private static GUI.Control Drawn(string kind, int nth = 0)
	{
		return GUI.Drawn.Where(c => c.Kind == kind).ElementAt(nth);
	}

	/// <summary>Acts on a control, then runs the pass that takes the act.</summary>
	private static void Act(GUI.Control control, object value)
	{
		GUI.Act(control, value);
		Frames(1);
	}

	private static RaceEventData Event(int id)
	{
		return GameDatabase.Instance.Career.RaceEventsById[id];
	}

	/// <summary>
	/// A new bubble is made on each call, so the entries come from this restriction alone.
	/// </summary>
	private static EventPaneRestrictionBubble.Restriction[] Bubble(IRestriction restriction)
	{
		EventPaneRestrictionBubble bubble = new GameObject("Bubble").AddComponent<EventPaneRestrictionBubble>();
		restriction.AddRestrictionBubbleGraphics(bubble);
		return bubble.Restrictions.ToArray();
	}

	private static void AssertEntry(EventPaneRestrictionBubble.Restriction entry, string text, string texture, bool unmet)
	{
		Assert.Equal((text, texture, unmet), (entry.Text, entry.TextureName, entry.Unmet));
	}

	private static PopUp Shown
	{
		get { return PopUpManager.Instance.ShownPopUp; }
	}

	/// <summary>
	/// UpdateImmediately runs before the read, so CurrentScreen reflects the screen change the
	/// confirmed popup asked for.
	/// </summary>
	private static ScreenID ConfirmAndGetScreen()
	{
		PopUpManager.Instance.ConfirmPopUp();
		CSRScreenManager.Instance.UpdateImmediately();
		return CSRScreenManager.Instance.CurrentScreen;
	}

	[Fact]
	public void JumpingToPreWorldTourThenTheTourThenPastItsIntro()
	{
		// An objective id is put in beforehand, so the Empty check below shows that the jump
		// clears completed objectives.
		Profile.ObjectivesCompleted.Add(999);
		new FancyDebugButtonJumpToLastEventBeforeWorldTour().OnPressed();

		int[] all = GameDatabase.Instance.Career.RaceEventsById.Keys.ToArray();
		// Every career event but 512 is completed; 512 is left for the next button.
		Assert.Equal(all.Where(id => id != 512).OrderBy(id => id), Profile.EventsCompleted.OrderBy(id => id));
		Assert.Equal((7, 7), (Profile.RacesEntered, Profile.RacesWon));
		Assert.Equal(new[] { "Hatchback", "Coupe", "Muscle", "Sports", "Hyper", "MiniCooperS_RWF" }, Profile.CarsOwned.Select(c => c.CarDBKey));
		Assert.Equal(("Hyper", "Hyper"), (Profile.CurrentlySelectedCarDBKey, CarInfoUI.Instance.CurrentCarIDKey));
		CarGarageInstance hyper = Profile.GetCurrentCar();
		Assert.All(hyper.UpgradeStatus.Values, upgrade => Assert.Equal((CarUpgradeData.NUM_UPGRADE_LEVELS, CarUpgradeData.NUM_UPGRADE_LEVELS), (upgrade.levelOwned, upgrade.levelFitted)));
		// The expected index is 700 plus 7 times NUM_UPGRADE_LEVELS times PP_PER_UPGRADE_LEVEL.
		Assert.Equal(700 + 7 * CarUpgradeData.NUM_UPGRADE_LEVELS * CarPhysicsSetup.PP_PER_UPGRADE_LEVEL, hyper.CurrentPPIndex);
		Assert.True(hyper.EliteCar);
		Assert.False(Profile.CarsOwned.Last().EliteCar);
		// The last argument is the precision: 11.9 must match to four decimal places.
		Assert.Equal(11.9f, Profile.BestCarTimes["MiniCooperS_RWF"], 4);
		Assert.Equal(StarType.BRONZE, StarsManager.GetMyStarForCar("MiniCooperS_RWF"));
		Assert.Equal((1, 5, 4, 4, 2, 1), (Profile.FriendRacesWon, Profile.OnlineRacesWon, Profile.BestEverMultiplayerWinStreak, Profile.BestEverMultiplayerWinStreakBanked, Profile.TotalMultiplayerStreaksCompleted, Profile.NumberOfStargazerMoments));
		Assert.True(Profile.MultiplayerTutorial_VersusRaceTeamCompleted && Profile.MultiplayerTutorial_HasSeenRespectScreen);
		Assert.Equal(500000, Profile.Cash);
		Assert.Empty(Profile.ObjectivesCompleted);
		Assert.False(TierXManager.Instance.IsWorldTourAvailable());

		// Completes 512 without changing the garage, and that opens the world tour.
		new FancyDebugButtonJumpToWorldTour().OnPressed();
		Assert.Contains(512, Profile.EventsCompleted);
		Assert.Equal(6, Profile.CarsOwned.Count);
		Assert.True(TierXManager.Instance.IsWorldTourAvailable());
		Assert.False(Profile.HasSeenWorldTourIntro);

		// Marks the intro seen and leaves only its objective completed.
		new FancyDebugButtonJumpWorldTourIntro().OnPressed();
		Assert.True(Profile.HasSeenWorldTourIntro);
		Assert.Equal(new[] { ObjectiveIntroduceWorldTour.ObjectiveID }, Profile.ObjectivesCompleted);
	}

	/// <summary>
	/// Lets the test call CompleteTier for tier 3, with false as the second argument.
	/// </summary>
	private class CareerButton : FancyDebugButtonCareer
	{
		public override string GetButtonText() { return "Complete Tier 3"; }
		public override void OnPressed() { CompleteTier(eCarTier.TIER_3, false); }
	}

	[Fact]
	public void CompletingATierWithoutItsBossRacesLeavesTheCrewBattle()
	{
		new CareerButton().OnPressed();
		// The completed ids are exactly these, and the tier's boss challenge is left not started.
		Assert.Equal(new[] { 301, 302, 303, 304, 305, 320, 321, 322 }, Profile.EventsCompleted.OrderBy(id => id));
		Assert.Equal(BossChallengeStateEnum.NOT_STARTED, Profile.GetBossChallengeState(eCarTier.TIER_3));
	}

	[Fact]
	public void TierXDifficultyWritesTheOverrideAndThemeDeltasOnlyOnAChangeWhileOverriding()
	{
		TierXManager tierX = TierXManager.Instance;
		tierX.CurrentThemeName = "TierX_Europe";
		// Both delta objects are taken before the menu runs, so the checks below see the writes
		// made into them.
		DifficultyDeltas overridden = tierX.OverriddenDifficultyDeltas, theme = tierX.ThemeDescriptor.DifficultyDeltas;
		Open(new FancyDebugButtonTierXDifficulty());
		Assert.Single(GUI.Drawn);

		Act(Drawn("Toggle"), true);
		Assert.True(tierX.OverrideDifficultyDeltas);
		Assert.Equal(3, GUI.Drawn.Count(c => c.Kind == "HorizontalSlider"));
		// Slider values are rounded to whole deltas: -12.4 gives -12 and 3.6 gives 4, while the
		// untouched middle slider stays 0.
		Act(Drawn("HorizontalSlider", 0), -12.4f);
		Act(Drawn("HorizontalSlider", 2), 3.6f);
		Assert.Equal((-12, 0, 4), (overridden.Easy, overridden.Challenging, overridden.Difficult));
		Assert.Equal((-12, 0, 4), (theme.Easy, theme.Challenging, theme.Difficult));

		// A frame with no slider moved leaves the theme's 7 alone, so theme deltas are written
		// only when a slider changes.
		theme.Easy = 7;
		Frames(1);
		Assert.Equal(7, theme.Easy);
		Assert.Contains(GUI.Drawn, c => c.Text == "Difficult: 4");

		// Turning the override off sets the overridden Easy back to 0 and leaves the theme deltas
		// as they stood.
		Act(Drawn("Toggle"), false);
		Assert.False(tierX.OverrideDifficultyDeltas);
		Assert.Equal((0, 7, 4), (overridden.Easy, theme.Easy, theme.Difficult));
	}

	/// <summary>
	/// Texts of the drawn buttons other than Lose and Complete, in draw order.
	/// </summary>
	private static string[] PinButtons()
	{
		return GUI.Drawn.Where(c => c.Kind == "Button" && c.Text != "Lose" && c.Text != "Complete").Select(c => c.Text).ToArray();
	}

	/// <summary>
	/// Act has already run the frame that takes the press; the extra frame draws the menu again so
	/// GUI.Drawn shows the new state.
	/// </summary>
	private static void Press(string text, int nth)
	{
		Act(GUI.Drawn.Where(c => c.Text == text).ElementAt(nth), true);
		Frames(1);
	}

	[Fact]
	public void CompletingWorldTourEventsMarksPinsAndSequencesAndRefreshes()
	{
		CompleteWorldTourEventsDebugButton button = new CompleteWorldTourEventsDebugButton();
		// Pressed while no theme is current, the menu shows both notices.
		button.OnPressed();
		Open(button);
		Assert.Contains(GUI.Drawn, c => c.Text == "A world tour theme has not been entered.");
		Assert.Contains(GUI.Drawn, c => c.Text == "No events to display.");

		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
		button.OnPressed();
		Frames(1);
		Assert.Equal(new[] { "Sprint1", "Drag1" }, PinButtons());
		IGameState state = new GameStateFacade();

		// Pressing Sprint1 moves that pin on to Sprint2.
		Press("Sprint1", 0);
		Assert.Equal(new[] { "Sprint2", "Drag1" }, PinButtons());
		// The second Lose acts on Drag: it records a race at level 0 with no win, shown by -1, and
		// the pins stay as they were.
		Press("Lose", 1);
		Assert.Equal((0, -1), (state.LastRacedEventSequenceLevel("TierX_Europe", "Drag"), state.LastWonEventSequenceLevel("TierX_Europe", "Drag")));
		Assert.Equal(new[] { "Sprint2", "Drag1" }, PinButtons());
		// The first Complete finishes the whole Sprint sequence, so its pin leaves the list and
		// the no-theme notice is gone.
		Press("Complete", 0);
		Assert.True(state.IsSequenceComplete("TierX_Europe", "Sprint"));
		Assert.Equal(new[] { "Drag1" }, PinButtons());
		Assert.DoesNotContain(GUI.Drawn, c => c.Text == "A world tour theme has not been entered.");
	}

	[Fact]
	public void ThemeLockToggleAndTimerGrid()
	{
		WorldTourThemeUnlockDebugButton button = new WorldTourThemeUnlockDebugButton();
		// The flag is static and may carry over from another test, so the test reads it instead of
		// assuming a value.
		bool unlocked = PinDetail._debugSeasonUnlock;
		button.OnPressed();
		Assert.Equal(!unlocked, PinDetail._debugSeasonUnlock);
		Menu menu = Open(button);
		// The label shows the flag's value after the press, and the font size of 30 is expected on
		// the style.
		Assert.Equal((!unlocked).ToString(), Drawn("Label").Text);
		Assert.Equal(30, menu.Style.fontSize);
		Assert.Equal(PinDetail.TierXThemeLockTimerDebugFlags.NO_DEBUG_ACTION, PinDetail._debugSeasonUnlockTimerFlag);

		// Grid index 1 picks THEME_LOCKED_SHOW_TIMER, and index 0 returns to NO_DEBUG_ACTION.
		Act(Drawn("SelectionGrid"), 1);
		Assert.Equal(PinDetail.TierXThemeLockTimerDebugFlags.THEME_LOCKED_SHOW_TIMER, PinDetail._debugSeasonUnlockTimerFlag);
		Act(Drawn("SelectionGrid"), 0);
		Assert.Equal(PinDetail.TierXThemeLockTimerDebugFlags.NO_DEBUG_ACTION, PinDetail._debugSeasonUnlockTimerFlag);
	}

	[Fact]
	public void ThemeCompletionButtonRaisesTheCurrentThemesLevel()
	{
		WorldTourThemesCompletionButton button = new WorldTourThemesCompletionButton();
		Open(button);
		// With no theme current, the press adds no world-tour progress.
		button.OnPressed();
		Frames(1);
		Assert.Empty(Profile.WorldTourProgress);

		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
		// Two presses raise Europe's completion to LEVEL_2, which the single drawn control names.
		button.OnPressed();
		button.OnPressed();
		Frames(1);
		Assert.Equal(ThemeCompletionLevel.LEVEL_2, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);
		Assert.Equal("LEVEL_2", GUI.Drawn.Single().Text);
	}

	[Fact]
	public void ProgressScreenButtonPushesTheWorldTourProgressScreen()
	{
		new FancyDebugWorldTourProgressScreen().OnPressed();
		CSRScreenManager.Instance.UpdateImmediately();
		Assert.Equal(ScreenID.WorldTourProgress, CSRScreenManager.Instance.CurrentScreen);
	}

	[Fact]
	public void CashRestrictionsAskForMoreOrLessCash()
	{
		// Event 203 needs more than $100,000 and event 103 less than $50,000; at the start only
		// the first is unmet.
		CashRequired more = new CashRequired(Event(203)), less = new CashRequired(Event(103));
		Assert.True(more.IsRestrictionActive());
		Assert.False(less.IsRestrictionActive());
		AssertEntry(Bubble(more).Single(), "More than [#3FB63F]$100,000[#FFFFFF]", "map_restriction_cash", true);
		AssertEntry(Bubble(less).Single(), "Less than [#3FB63F]$50,000[#FFFFFF]", "map_restriction_cash", false);
		// A restriction that is already met opens no popup.
		less.RestrictionButtonPressed();
		Assert.Null(Shown);

		more.RestrictionButtonPressed();
		// The body comes formatted, colour tags included, and is flagged as already translated.
		Assert.Equal(("TEXT_POPUPS_RESTRICTION_CASH_NEED_MORE_TITLE", "You need more than [#3FB63F]$100,000[#FFFFFF] to enter this event."), (Shown.Title, Shown.BodyText));
		Assert.True(Shown.BodyAlreadyTranslated);
		PopUpManager.Instance.ConfirmPopUp();

		// An event built from JSON with two restrictions gives one bubble line for each.
		CashRequired withGasTank = new CashRequired(JsonConverter.DeserializeObject<RaceEventData>("{'Restrictions':[{'RestrictionType':'CASH_MORE_THAN','Cash':900000},{'RestrictionType':'HAS_EXTENDED_GAS_TANK'}]}"));
		EventPaneRestrictionBubble.Restriction[] lines = Bubble(withGasTank);
		AssertEntry(lines[0], "More than [#3FB63F]$900,000[#FFFFFF]", "map_restriction_cash", true);
		AssertEntry(lines[1], "Extended gas tank", "map_restriction_fuel", true);

		// Cash was below $50,000, so after adding 100,001 it is at least 100,001: above $100,000,
		// and no longer less than $50,000.
		Profile.AddCash(100001);
		Assert.False(more.IsRestrictionActive());
		Assert.True(less.IsRestrictionActive());
		less.RestrictionButtonPressed();
		Assert.Equal("TEXT_POPUPS_RESTRICTION_CASH_NEED_LESS_TITLE", Shown.Title);
	}

	[Fact]
	public void ACarModelMetByTheAwardedCarLeavesTheCashPopup()
	{
		CashRequired cash = new CashRequired(JsonConverter.DeserializeObject<RaceEventData>("{'Restrictions':[{'RestrictionType':'CAR_MODEL','CarModels':['Hyper']},{'RestrictionType':'CASH_MORE_THAN','Cash':5000}]}"));
		Profile.AwardCar("Hyper", false);
		// Owning Hyper meets the car-model line, yet the button still opens the cash popup for the
		// unmet $5,000.
		AssertEntry(Bubble(cash)[0], "Cars allowed: W16 Hyper", "map_restriction_car", false);
		cash.RestrictionButtonPressed();
		Assert.Equal("TEXT_POPUPS_RESTRICTION_CASH_NEED_MORE_TITLE", Shown.Title);
	}

	[Fact]
	public void ExtendedGasTankRestrictionLeadsToTheFuelUpgradeShop()
	{
		ExtendedGasTankRequired gas = new ExtendedGasTankRequired(Event(303));
		Assert.True(gas.IsRestrictionActive());
		// Event 303 asks for the extended tank and event 203 does not.
		Assert.False(new ExtendedGasTankRequired(Event(203)).IsRestrictionActive());
		AssertEntry(Bubble(gas).Single(), "Extended gas tank", "map_restriction_fuel", true);
		gas.RestrictionButtonPressed();
		Assert.Equal("TEXT_POPUPS_RESTRICTION_EXTENDED_GAS_REQUIRED_TITLE", Shown.Title);
		Assert.Equal(ScreenID.FuelUpgradeShop, ConfirmAndGetScreen());
		Profile.HasUpgradedFuelTank = true;
		Assert.False(gas.IsRestrictionActive());
	}

	[Fact]
	public void RelayRestrictionListsTheUnownedLegCarsAndLeadsToTheShowroom()
	{
		RelayCarsRequired relay = new RelayCarsRequired(Event(321));
		// With Hatchback owned, the first entry is met, and the middle one lists the unowned relay
		// cars by their display names.
		Profile.GiveCar("Hatchback", 0, false);
		Assert.True(relay.IsRestrictionActive());
		EventPaneRestrictionBubble.Restriction[] entries = Bubble(relay);
		Assert.Equal(3, entries.Length);
		AssertEntry(entries[0], string.Empty, "map_restriction_manufacturer", false);
		AssertEntry(entries[1], "Relay cars:\nV8 Muscle\nFlat Six Sports", "map_restriction_manufacturer", true);
		AssertEntry(entries[2], string.Empty, "map_restriction_manufacturer", true);

		relay.RestrictionButtonPressed();
		Assert.Equal("TEXT_POPUPS_RESTRICTION_CAR_SHOWROOM_TITLE", Shown.Title);
		Assert.Equal(ScreenID.Showroom, ConfirmAndGetScreen());
		// The showroom is given just the relay cars still unowned.
		Assert.Equal(new[] { "Muscle", "Sports" }, ShowroomScreen.CarList.Select(car => car.Key));

		Profile.GiveCar("Muscle", 0, false);
		Profile.GiveCar("Sports", 0, false);
		Assert.False(relay.IsRestrictionActive());
	}

	[Fact]
	public void CarModelRestrictionOffersTheShowroomOrTheBestOwnedMatch()
	{
		RTWWorldTourSpecificCarModelRequired model = new RTWWorldTourSpecificCarModelRequired(Event(403));
		Profile.GiveCar("Hatchback", 0, false);
		// The selected Hatchback is not among the event's models, so the restriction is active.
		Profile.CurrentlySelectedCarDBKey = "Hatchback";
		Assert.True(model.IsRestrictionActive());
		Assert.False(new RTWWorldTourSpecificCarModelRequired(Event(203)).IsRestrictionActive());
		AssertEntry(Bubble(model).Single(), "Specific car required", "map_restriction_car", true);

		model.RestrictionButtonPressed();
		Assert.Equal("TEXT_POPUPS_RESTRICTION_CAR_SHOWROOM_TITLE", Shown.Title);
		Assert.Equal(ScreenID.Showroom, ConfirmAndGetScreen());
		// The showroom lists the models the event allows, and the confirm is recorded as
		// RestrictionNewCarConfirm.
		Assert.Equal(new[] { "Sports", "SportsEvo" }, ShowroomScreen.CarList.Select(car => car.Key));
		Assert.Equal(Metrics.Events.RestrictionNewCarConfirm, Metrics.Log.Recorded.Last().Key);

		Profile.GiveCar("Sports", 0, false);
		Profile.GiveCar("SportsEvo", 0, false);
		// Once matching cars are owned, the popup offers a switch; of Sports and SportsEvo the
		// test expects SportsEvo, which the car-select screen then loads.
		model.RestrictionButtonPressed();
		Assert.Equal("Your Sports Evo can race in this event. Switch to it?", Shown.BodyText);
		Assert.Equal(ScreenID.CarSelect, ConfirmAndGetScreen());
		Assert.Equal("SportsEvo", CarSelectScreen.OnLoadCar);

		// Selecting a permitted model clears the restriction and leaves the bubble with no lines.
		Profile.CurrentlySelectedCarDBKey = "Sports";
		Assert.False(model.IsRestrictionActive());
		Assert.Empty(Bubble(model));
	}

	[Fact]
	public void CarModelRestrictionsPassOnAnyModelAndTheShowroomFallsBackToEveryListedModel()
	{
		RaceEventData raceEvent = JsonConverter.DeserializeObject<RaceEventData>("{'Restrictions':[{'RestrictionType':'CAR_MODEL','CarModels':['Coupe','Hyper']},{'RestrictionType':'CAR_MODEL','CarModels':['Hyper','Muscle']},{'RestrictionType':'CASH_MORE_THAN','Cash':5000}]}");
		RTWWorldTourSpecificCarModelRequired model = new RTWWorldTourSpecificCarModelRequired(raceEvent);
		Profile.CurrentlySelectedCarDBKey = "Coupe";
		// Coupe appears only in the first model list and still passes, so any listed model is
		// enough.
		Assert.False(model.IsRestrictionActive());

		model.RestrictionButtonPressed();
		ConfirmAndGetScreen();
		// With cash short, the showroom offers each model that either list names, once each.
		Assert.Equal(new[] { "Coupe", "Muscle", "Hyper" }, ShowroomScreen.CarList.Select(car => car.Key));
		// After 6000 more cash, the list narrows to Hyper, the one model both lists share.
		Profile.AddCash(6000);
		model.RestrictionButtonPressed();
		ConfirmAndGetScreen();
		Assert.Equal(new[] { "Hyper" }, ShowroomScreen.CarList.Select(car => car.Key));
	}
}
