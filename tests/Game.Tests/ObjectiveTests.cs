/*
 * Tests the world-tour and multiplayer objectives in the running game. Helpers add screen
 * components on new GameObjects, mark career events complete, and find objectives under the
 * ObjectiveManager. Tests push and pop screens and step frames. They then check the popup shown,
 * the crew-screen scene, profile flags, completed objective IDs and the saved profile file. They
 * also cover the per-theme tutorial decorators and the enter-tier popup actions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests : SceneTest
{
	public ObjectiveTests()
	{
		Boot();
	}

	private static T AddScreen<T>() where T : CSRScreen
	{
		// Each call creates a new GameObject, so calling it twice gives two screen components of
		// the same type.
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	private static void UnlockWorldTour()
	{
		// Marks every race event in the career database complete, which the tests use to unlock
		// the world tour.
		Profile.EventsCompleted.AddRange(GameDatabase.Instance.Career.RaceEventsById.Keys);
	}

	private static T ObjectiveOf<T>() where T : Objective
	{
		// Objectives are components under the manager's object; Unity returns the first match in
		// its children, or null if there is none.
		return ObjectiveManager.Instance.GetComponentInChildren<T>();
	}

	[Fact]
	public void IntroducingTheWorldTourFromHomeFakesTheHistoryAndPlaysTheIntro()
	{
		// With the tour still locked, adding the crew screen and stepping a frame shows no popup.
		AddScreen<CrewProgressionScreen>();
		Frames(1);
		Assert.Null(PopUpManager.Instance.ShownPopUp);

		// Pushing and then popping the map brings the player back, and the Italy announcement with
		// the agent graphic appears on the next frame.
		UnlockWorldTour();
		CSRScreenManager.Instance.PushScreen(ScreenID.CareerModeMap);
		CSRScreenManager.Instance.PopScreen();
		Frames(1);
		PopUp popUp = PopUpManager.Instance.ShownPopUp;
		Assert.Equal("TEXT_POPUPS_WT_COUNTRYANNOUNCE_ITALY_PLAYNOW", popUp.BodyText);
		Assert.Equal(PopUpManager.Instance.graphics_agentPrefab, popUp.BundledGraphicPath);

		// Confirming selects map pane 5, plays worldtour_intro, sets HasSeenWorldTourIntro,
		// completes the objective and writes the flag to PlayerProfile.json.
		PopUpManager.Instance.ConfirmPopUp();
		Assert.Equal(5, CareerModeMapScreen.mapPaneSelected);
		CrewProgressionScreen crew = ActiveScreen<CrewProgressionScreen>();
		Assert.Equal("worldtour_intro", crew.Scene.ID);
		Assert.True(Profile.HasSeenWorldTourIntro);
		Assert.Contains(ObjectiveIntroduceWorldTour.ObjectiveID, Profile.ObjectivesCompleted);
		Assert.Contains("\"HasSeenWorldTourIntro\": true", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "PlayerProfile.json")));

		// Confirming also left the map, workshop and home under the crew screen, so popping walks
		// back through them in that order.
		foreach (ScreenID back in new[] { ScreenID.CareerModeMap, ScreenID.Workshop, ScreenID.Home })
		{
			CSRScreenManager.Instance.PopScreen();
			CSRScreenManager.Instance.UpdateImmediately();
			Assert.Equal(back, CSRScreenManager.Instance.CurrentScreen);
		}
		// Once the objective is complete, visiting the workshop again shows no announcement.
		CSRScreenManager.Instance.PushScreen(ScreenID.Workshop);
		Frames(1);
		Assert.Null(PopUpManager.Instance.ShownPopUp);
	}

	[Fact]
	public void TheWorkshopAnnouncesTheWorldTourAndAMissingSceneLeavesTheObjectiveOpen()
	{
		AddScreen<CrewProgressionScreen>();
		Frames(1);
		UnlockWorldTour();
		// From the workshop the announcement uses its own text and the race official graphic;
		// TryShowPopUp refuses a second popup with the same title and body while this one is
		// shown.
		CSRScreenManager.Instance.PushScreen(ScreenID.Workshop);
		Frames(1);
		Assert.Equal("TEXT_POPUPS_WT_FIRSTANNOUNCE", PopUpManager.Instance.ShownPopUp.BodyText);
		Assert.Equal(PopUpManager.Instance.graphics_raceOfficialPrefab, PopUpManager.Instance.ShownPopUp.BundledGraphicPath);
		Assert.False(PopUpManager.Instance.TryShowPopUp(new PopUp { Title = "TEXT_POPUPS_WT_FIRSTANNOUNCE_TITLE", BodyText = "TEXT_POPUPS_WT_FIRSTANNOUNCE" }));

		// With the theme list reloaded as TierX_Europe alone, confirming leaves the crew screen
		// without a scene, the intro flag stays false and the objective remains current.
		TierXManager.Instance.ProcessAsset("[{\"ID\":\"TierX_Europe\"}]");
		PopUpManager.Instance.ConfirmPopUp();
		CrewProgressionScreen crew = ActiveScreen<CrewProgressionScreen>();
		Assert.Null(crew.Scene);
		Assert.False(Profile.HasSeenWorldTourIntro);
		Assert.Equal(ObjectiveIntroduceWorldTour.ObjectiveID, ObjectiveManager.Instance.CurrentObjective.UID());
	}

	[Fact]
	public void TheThemeDecoratorRunsTheThemesTutorialFromData()
	{
		ObjectiveBeatWorldTour beat = ObjectiveOf<ObjectiveBeatWorldTour>();
		// With no current theme the setup hook runs nothing and the description is empty;
		// TierX_Overview runs nothing either.
		Assert.False(beat.OnWorldTourThemeSetupComplete());
		Assert.Equal(string.Empty, beat.Description());
		TierXManager.Instance.CurrentThemeName = "TierX_Overview";
		Assert.False(beat.OnWorldTourThemeSetupComplete());

		AddScreen<CrewProgressionScreen>();
		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
		// The description follows the tutorial: first the arrival text, then, after setup has
		// played europe_intro, a prompt to pick a race.
		Assert.Equal("Arrive in Europe", beat.Description());
		WorldTourThemeObjectiveBeatWorldTourDecorator decorator = ObjectiveOf<WorldTourThemeObjectiveBeatWorldTourDecorator>();
		Assert.True(beat.OnWorldTourThemeSetupComplete());
		Assert.Equal("europe_intro", ActiveScreen<CrewProgressionScreen>().Scene.ID);
		Assert.Equal("Pick your first European race", beat.Description());

		// Selecting an event raises Europe to LEVEL_2, and a second selection leaves it there.
		beat.OnEventSelected(null);
		Assert.Equal(ThemeCompletionLevel.LEVEL_2, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);
		beat.OnEventSelected(null);
		Assert.Equal(ThemeCompletionLevel.LEVEL_2, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);

		// The next setup shows the theme popup. The decorator completes only after the popup is
		// confirmed. Confirming raises the level to LEVEL_3, leaves Sprint's LastShownLevel at 0
		// and records a WorldTourTutorial metric with the popup title.
		Assert.True(beat.OnWorldTourThemeSetupComplete());
		Assert.Equal("TEXT_POPUPS_WT_EUROPE_TITLE", PopUpManager.Instance.ShownPopUp.Title);
		Assert.Equal(eObjectiveState.NotComplete, decorator.CompletionState());
		PopUpManager.Instance.ConfirmPopUp();
		Assert.Equal(ThemeCompletionLevel.LEVEL_3, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);
		Assert.Equal(0, Profile.GetWorldTourProgress("TierX_Europe").GetSequence("Sprint").LastShownLevel);
		Assert.Equal(Metrics.Events.WorldTourTutorial, Metrics.Log.Recorded.Last().Key);
		Assert.Equal("TEXT_POPUPS_WT_EUROPE_TITLE", Metrics.Log.Recorded.Last().Value[Metrics.Parameters.Title]);
		Assert.Equal(eObjectiveState.Complete, decorator.CompletionState());
		// Repeated setups still leave a single decorator under the manager.
		Assert.Single(ObjectiveManager.Instance.GetComponentsInChildren<WorldTourThemeObjectiveBeatWorldTourDecorator>());

		// Once the beat objective is recorded as completed, setup no longer runs a tutorial.
		ObjectiveManager.Instance.FindCompletedObjectives();
		Assert.Contains(ObjectiveBeatWorldTour.ObjectiveID, Profile.ObjectivesCompleted);
		Assert.False(beat.OnWorldTourThemeSetupComplete());
	}

	[Fact]
	public void EnteringAThemeShowsItsIntroSelectedEventsAndItsPopupRaiseTheSavedLevel()
	{
		AddScreen<CrewProgressionScreen>();
		Frames(1);
		// An unknown theme name leaves no current theme.
		TierXManager.Instance.SetupTheme("Nowhere");
		Assert.Null(TierXManager.Instance.CurrentThemeName);
		TierXManager.Instance.SetupTheme("TierX_Europe");
		Assert.Equal("europe_intro", ((CrewProgressionScreen)CSRScreenManager.Instance.ActiveCSRScreen).Scene.ID);
		// Populating race info with a null event still counts as selecting an event in the theme,
		// so two calls give LEVEL_2.
		RaceEventInfo.Instance.PopulateFromRaceEvent(null, eCarTier.TIER_1, false);
		RaceEventInfo.Instance.PopulateFromRaceEvent(null, eCarTier.TIER_1, false);
		Assert.Equal(ThemeCompletionLevel.LEVEL_2, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);

		TierXManager.Instance.SetupTheme("TierX_Europe");
		Assert.Equal("TEXT_POPUPS_WT_EUROPE_TITLE", PopUpManager.Instance.ShownPopUp.Title);
		PopUpManager.Instance.ConfirmPopUp();
		// LEVEL_3 is expected to survive Restart, so confirming the popup must have saved it.
		Restart();
		Assert.Equal(ThemeCompletionLevel.LEVEL_3, Profile.GetWorldTourProgress("TierX_Europe").CompletionLevel);
	}

	[Fact]
	public void AfterOneThemesTutorialTheNextThemesPopupEntersItsTierOnOk()
	{
		AddScreen<CareerModeMapScreen>();
		TierXManager.Instance.SetupTheme("TierX_Europe");
		// Three presses of the completion button, followed by opening the map, complete the beat
		// objective.
		for (int i = 0; i < 3; i++)
			new WorldTourThemesCompletionButton().OnPressed();
		CSRScreenManager.Instance.PushScreen(ScreenID.CareerModeMap);
		Frames(1);
		Assert.Contains(ObjectiveBeatWorldTour.ObjectiveID, Profile.ObjectivesCompleted);

		// After one theme's tutorial is done, OK on the next theme's popup selects TIER_2 on the
		// map.
		TierXManager.Instance.SetupTheme("TierX_America");
		Assert.Equal("TEXT_POPUPS_WT_AMERICA_TITLE", PopUpManager.Instance.ShownPopUp.Title);
		PopUpManager.Instance.ConfirmPopUp();
		Assert.Equal(eCarTier.TIER_2, ((CareerModeMapScreen)CSRScreenManager.Instance.ActiveCSRScreen).SelectedTier);
	}

	[Fact]
	public void ThemesWithoutDecoratorDataGetTheDisabledDummy()
	{
		// For TierX_Asia the objective gets a DummyObjectiveDecorator, which reports Disabled and
		// reuses the beat objective's UID.
		TierXManager.Instance.CurrentThemeName = "TierX_Asia";
		ObjectiveBeatWorldTour beat = ObjectiveOf<ObjectiveBeatWorldTour>();
		Assert.False(beat.OnWorldTourThemeSetupComplete());
		Assert.Equal(eObjectiveState.Disabled, ObjectiveOf<DummyObjectiveDecorator>().CompletionState());
		Assert.Equal(ObjectiveBeatWorldTour.ObjectiveID, ObjectiveOf<DummyObjectiveDecorator>().UID());
	}

	/// <summary>
	/// A minimal concrete subclass, so that the base class's disable checks can be called directly.
	/// </summary>
	private class MultiplayerObjective : ObjectiveMultiplayerBase
	{
		public override int UID() { return 1; }
		public override eObjectiveState CompletionState() { return eObjectiveState.NotComplete; }
		public override void ScreenHasChanged(ScreenID newScreen) { }
	}

	[Fact]
	public void MultiplayerObjectivesGiveWayAfterTier3BossAndOnTheWorldTourPane()
	{
		// The holder is parented under the manager before UpdateCurrentObjective runs; pane -1
		// keeps the map off pane 5, the world-tour pane.
		GameObject holder = new GameObject("Multiplayer");
		holder.transform.parent = ObjectiveManager.Instance.transform;
		MultiplayerObjective multiplayer = holder.AddComponent<MultiplayerObjective>();
		ObjectiveManager.Instance.UpdateCurrentObjective();
		CareerModeMapScreen.mapPaneSelected = -1;

		// After events 310 to 312 the post-tier-3 check still returns false on the map screen. On
		// the workshop it fires, sets OverrideRTWObjectives and moves the current objective off
		// the multiplayer one.
		Assert.False(multiplayer.CheckDisableMultiplayerPostTier3(ScreenID.Workshop));
		Profile.EventsCompleted.AddRange(new[] { 310, 311, 312 });
		Assert.False(multiplayer.CheckDisableMultiplayerPostTier3(ScreenID.CareerModeMap));
		Assert.False(Profile.OverrideRTWObjectives);
		Assert.True(multiplayer.CheckDisableMultiplayerPostTier3(ScreenID.Workshop));
		Assert.True(Profile.OverrideRTWObjectives);
		Assert.IsNotType<MultiplayerObjective>(ObjectiveManager.Instance.CurrentObjective);

		Profile.OverrideRTWObjectives = false;
		// The world-tour check needs both an unlocked tour and pane 5: it fails for pane 5 while
		// the tour is locked and for pane 4 once it is unlocked.
		Assert.False(multiplayer.CheckDisableMultiplayerWorldTour(5));
		UnlockWorldTour();
		Assert.False(multiplayer.CheckDisableMultiplayerWorldTour(4));
		Assert.True(multiplayer.CheckDisableMultiplayerWorldTour(5));
		Assert.True(Profile.OverrideRTWObjectives);
	}

	[Fact]
	public void EnterTierActionsSelectTheTierAndOfferItsCars()
	{
		// With no map screen present, the tier 3 action shows no popup even after 30 frames.
		new EnterTier3PopupDataAction().Execute(null);
		Frames(30);
		Assert.Null(PopUpManager.Instance.ShownPopUp);

		AddScreen<CareerModeMapScreen>();
		CSRScreenManager.Instance.PushScreen(ScreenID.CareerModeMap);
		Frames(1);
		CareerModeMapScreen map = ActiveScreen<CareerModeMapScreen>();
		// Each action selects its tier on the map at once.
		new EnterTier2PopupDataAction().Execute(null);
		Assert.Equal(eCarTier.TIER_2, map.SelectedTier);
		new EnterTier4PopupDataAction().Execute(null);
		Assert.Equal(eCarTier.TIER_4, map.SelectedTier);
		// The buy-car popup appears after more than 10 and at most 20 frames.
		Frames(10);
		Assert.Null(PopUpManager.Instance.ShownPopUp);
		Frames(10);
		Assert.Equal("TEXT_POPUPS_BUY_TIER_CAR_BODY_TIER_4", PopUpManager.Instance.ShownPopUp.BodyText);

		// Confirming opens the showroom listing the tier's cars, and a rate-app popup follows,
		// which the test dismisses.
		PopUpManager.Instance.ConfirmPopUp();
		Frames(1);
		Assert.Equal(ScreenID.Showroom, CSRScreenManager.Instance.CurrentScreen);
		Assert.Equal(new[] { "Sports", "SportsEvo" }, ShowroomScreen.CarList.Select(car => car.Key).OrderBy(k => k));
		Assert.Equal("TEXT_POPUPS_RATE_APP_TITLE", PopUpManager.Instance.ShownPopUp.Title);
		PopUpManager.Instance.CancelPopUp();

		CSRScreenManager.Instance.PopScreen();
		Frames(1);
		// After the tier 5 action and 20 frames, cancelling leaves no popup and the map still
		// current; a DontShowDummyPopupData is not eligible.
		new EnterTier5PopupDataAction().Execute(null);
		Frames(20);
		PopUpManager.Instance.CancelPopUp();
		Assert.Null(PopUpManager.Instance.ShownPopUp);
		Assert.Equal(ScreenID.CareerModeMap, CSRScreenManager.Instance.CurrentScreen);
		Assert.False(new DontShowDummyPopupData().IsEligible(new GameStateFacade()));
	}
}
