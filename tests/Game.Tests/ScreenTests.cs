/*
 * Drives the game's screens through the screen manager on a booted scene. Each screen component is
 * built on a bare GameObject and has its public fields filled by Wire; it is then pushed and
 * updated at once, and the test reads back labels, active flags, pop-ups and the profile. The
 * multiplayer event tests share event 10 from the database and open it above the Workshop, and the
 * award tests prepare their screen statically before pushing it. The friends and EQ tests check
 * panels and meshes built from the profile and mode, with Frames advancing the scene where a
 * result needs later updates.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	public ScreenTests()
	{
		Boot();
	}

	/// <summary>
	/// UpdateImmediately makes the pushed screen current before Show returns, instead of leaving it
	/// to a later frame.
	/// </summary>
	private static void Show(ScreenID screen)
	{
		CSRScreenManager.Instance.PushScreen(screen);
		CSRScreenManager.Instance.UpdateImmediately();
	}

	/// <summary>
	/// The pop-up now on display; the tests read it as null when none is up.
	/// </summary>
	private static PopUp Shown
	{
		get { return PopUpManager.Instance.ShownPopUp; }
	}

	/// <summary>
	/// Subclass that exposes the screen's OnRace, so tests can trigger racing without a button
	/// press.
	/// </summary>
	private class EventScreen : MultiplayerEventScreen
	{
		public void Race() { OnRace(); }
	}

	/// <summary>
	/// Event 10 from the loaded database; tests set its EndTime and RPMultiplier through this
	/// property.
	/// </summary>
	private static MultiplayerEventMetadata Event
	{
		get { return GameDatabase.Instance.Events.MultiplayerEvents.GetEvent(10); }
	}

	private static EventScreen OpenEvent(string car, double hoursLeft)
	{
		// The end time is set relative to the current moment, so the remaining time the screen
		// shows depends on when this line runs.
		Event.EndTime = DateTime.UtcNow.AddHours(hoursLeft);
		// An unfinished leaderboard status for event 10 is added here. Clearing that list later is
		// what sends the player back to the Workshop in the ended-event test.
		SeasonServerDatabase.Instance.GetUnfinishedActiveLeaderboardStatuses().Add(new RtwLeaderboardStatusItem { event_id = 10 });
		// A null car skips the award and leaves the current car as it already is.
		if (car != null)
			Profile.AwardCar(car, false);
		// Wire gives the screen its child objects. The icon also needs a Renderer for its tint,
		// and the prize bar prefab needs its own wired SpotPrizeBar.
		EventScreen screen = Wire(new GameObject("Event").AddComponent<EventScreen>());
		screen.EventIcon.gameObject.AddComponent<Renderer>();
		Wire(screen.SpotPrizeBarPrefab.AddComponent<SpotPrizeBar>());
		// The bar tests expect this width back as the full bar width of 300.
		screen.MainPane.Width = 300f;
		// The Workshop goes below the event screen, so leaving the event has a screen to return
		// to.
		Show(ScreenID.Workshop);
		Show(ScreenID.MultiplayerEvent);
		// Returns the screen the manager shows, which tests use rather than the instance built
		// above.
		return ActiveScreen<EventScreen>();
	}

	[Fact]
	public void TheEventScreenShowsTheSavedEventItsTimeAndPrizeBarAndIntroducesItOnce()
	{
		// Set to 3 so the first showing can be seen resetting it to 0.
		Profile.EventDifficultyLevel = 3;
		EventScreen screen = OpenEvent("Muscle", 2.5);
		Assert.Equal(10, Profile.MultiplayerEventID);
		Assert.Equal("MUSCLE MAYHEM", screen.EventTitle.Text);
		Assert.Equal("Race the week's muscle cars for double RP", screen.EventDescription.Text);
		Assert.Equal("The V8 crews are back in town", screen.EventNarrative.Text);
		Assert.Equal("EventIcons.Muscle", screen.EventIcon.Texture.name);
		Assert.True(screen.EventIcon.gameObject.activeSelf);
		Assert.Equal(0.9f, screen.EventIcon.GetComponent<Renderer>().material.GetColor("_Tint").g, 4);
		Assert.Equal("EventFeatures.Muscle", screen.FeatureImage.Texture.name);
		Assert.Equal(0.13f, screen.FeatureImage.transform.position.y, 4);
		// 2.5 hours, less the moment since OpenEvent, reads as 02h 29m, so minutes are cut rather
		// than rounded.
		Assert.Equal("0d 02h 29m", screen.TimeRemaining.Text);
		Assert.True(screen.RaceButton.activeSelf);
		Assert.False(screen.RestrictionPanel.gameObject.activeSelf);
		Assert.True(screen.RPBonusParent.activeSelf);
		Assert.Equal("x2", screen.RPBonusMultiplier.Text);
		Assert.Equal(0, Profile.EventDifficultyLevel);

		// The bar starts full at 300, drops to 0 when the intro pop-up is confirmed, and grows
		// back to 300 within 20 frames.
		PackedSprite bar = screen.SpotPrizeBarParent.GetComponentInChildren<SpotPrizeBar>().Bar;
		Assert.Equal(300f, bar.width);
		Assert.Equal("TEXT_MP_EVENT_MUSCLE_TITLE", Shown.Title);
		PopUpManager.Instance.ConfirmPopUp();
		Assert.Equal(0f, bar.width);
		// One day and five minutes, less the elapsed time, shows as 1d 00h 04m.
		Event.EndTime = DateTime.UtcNow.AddDays(1).AddMinutes(5);
		Frames(20);
		Assert.Equal(300f, bar.width);
		Assert.Equal(1f, screen.EventIcon.color.a);
		Assert.Equal("1d 00h 04m", screen.TimeRemaining.Text);

		// The second showing brings no intro pop-up and leaves the difficulty at 3, so the intro
		// is given once.
		Profile.EventDifficultyLevel = 3;
		CSRScreenManager.Instance.PopScreen();
		Show(ScreenID.MultiplayerEvent);
		Assert.Null(Shown);
		Assert.Equal(3, Profile.EventDifficultyLevel);
	}

	[Fact]
	public void TheSavedCurrentCarMayRaceTheEventAfterAStart()
	{
		// The car is awarded and saved before the restart, and OpenEvent passes no car, so the
		// race button depends on the reloaded current car.
		Profile.AwardCar("Muscle", false);
		PlayerProfileManager.Instance.RequestImmediateSaveActiveProfile();
		Restart();
		OpenEvent(null, 1);
		MultiplayerEventScreen screen = (MultiplayerEventScreen)CSRScreenManager.Instance.ActiveCSRScreen;
		Assert.True(screen.RaceButton.activeSelf);
		Assert.False(screen.RestrictionPanel.gameObject.activeSelf);
	}

	[Fact]
	public void AnIneligibleCarGetsTheRestrictionPanelAndNoBonusBadgeAtX1()
	{
		// With a multiplier of 1, the RP bonus badge stays hidden.
		Event.RPMultiplier = 1f;
		EventScreen screen = OpenEvent("Hyper", 1);
		Assert.False(screen.RaceButton.activeSelf);
		Assert.False(screen.TimeRemaining.gameObject.activeSelf);
		Assert.True(screen.RestrictionPanel.gameObject.activeSelf);
		// The restriction bubble lists two car names on separate lines, while the race button and
		// the time remaining are hidden.
		Assert.Equal("V8 Muscle\nTurbo Coupe", screen.RestrictionPanel.RestrictionBubble.Message.Text);
		Assert.False(screen.RPBonusParent.activeSelf);
	}

	[Fact]
	public void RacingNeedsALiveEventAndAnEndedEventSendsThePlayerBack()
	{
		// The intro pop-up is dismissed first. Racing a live event opens the RP boost screen, and
		// popping that returns to the event screen, which is fetched again from the manager.
		EventScreen screen = OpenEvent("Coupe", 1);
		PopUpManager.Instance.ConfirmPopUp();
		screen.Race();
		CSRScreenManager.Instance.UpdateImmediately();
		Assert.Equal(ScreenID.RPBoost, CSRScreenManager.Instance.CurrentScreen);
		CSRScreenManager.Instance.PopScreen();
		CSRScreenManager.Instance.UpdateImmediately();
		screen = ActiveScreen<EventScreen>();

		// Once the end time has passed, racing shows the ended pop-up with its character graphic.
		// Confirming it leaves the player on the event screen while the leaderboard status is
		// still present.
		Event.EndTime = DateTime.UtcNow.AddMinutes(-1);
		screen.Race();
		Assert.Equal("TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_TITLE", Shown.Title);
		Assert.Equal("Characters/Stargazer", Shown.BundledGraphicPath);
		PopUpManager.Instance.ConfirmPopUp();
		Assert.Equal(ScreenID.MultiplayerEvent, CSRScreenManager.Instance.CurrentScreen);

		// With no unfinished status left, the next frame shows the ended body without a graphic,
		// and confirming it returns to the Workshop.
		SeasonServerDatabase.Instance.GetUnfinishedActiveLeaderboardStatuses().Clear();
		Frames(1);
		Assert.Equal("TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_BODY", Shown.BodyText);
		Assert.Null(Shown.BundledGraphicPath);
		PopUpManager.Instance.ConfirmPopUp();
		Assert.Equal(ScreenID.Workshop, CSRScreenManager.Instance.CurrentScreen);

		// Reopening keeps event 10 saved, shows the ended pop-up at once and builds no prize bar.
		Show(ScreenID.MultiplayerEvent);
		Assert.Equal(10, Profile.MultiplayerEventID);
		Assert.Equal("TEXT_POPUPS_MULTIPLAYER_EVENT_ENDED_TITLE", Shown.Title);
		Assert.Equal(0, ActiveScreen<EventScreen>().SpotPrizeBarParent.transform.childCount);
	}

	[Fact]
	public void AProCarAwardIsGivenOnceAndContinuesToTheCredits()
	{
		// The award is prepared before the screen is pushed. The pro flag makes the current car a
		// pro Hyper and gives the pro paint wording with the user name.
		Profile.UserName = "Racer";
		Wire(new GameObject("Award").AddComponent<InternationalCarAwardScreen>());
		InternationalCarAwardScreen.PrepareScreen("Hyper", true);
		Show(ScreenID.Workshop);
		Show(ScreenID.InternationalCarAward);
		InternationalCarAwardScreen screen = ActiveScreen<InternationalCarAwardScreen>();
		Assert.True(Profile.GetCurrentCar().IsPro);
		Assert.Equal("Hyper", SceneManagerGarage.Instance.CurrentCar.CarDBKey);
		Assert.Equal("Racer, you have won the pro paint scheme for", screen.BodyText.Text);
		Assert.Equal("W16 Hyper", screen.PrizeNameText.Text);
		Assert.Equal("Congratulations!", screen.CongratulationsText.Text);
		Assert.Equal("Next", screen.CollectButton.Runtime.Label.Text);
		// While the award shows, the garage camera shows the prize and the common UI is hidden.
		Assert.True(GarageCameraManager.Instance.ShowingSeasonPrize);
		Assert.False(CommonUI.Instance.gameObject.activeSelf);
		Assert.True(screen.AnimatedScreenParent.activeSelf && !screen.LoadingSpinner.activeSelf);
		Assert.False(screen.TweetCameraButton.gameObject.activeSelf || screen.NormalCameraButton.gameObject.activeSelf);
		Assert.Equal(SocialTriggers.InternationalLiveryAward, SocialController.Instance.CurrentSocialNag);
		Assert.Equal("W16 Hyper", SocialController.Instance.CurrentSocialNagText);

		// The share bubble appears one frame later and is set to persist through the garage fade.
		Frames(1);
		BubbleMessage bubble = BubbleManager.Instance.GetComponentInChildren<BubbleMessage>();
		Assert.Equal("Show your friends your prize!", bubble.GetComponent<SpriteText>().Text);
		Assert.True(bubble.PersistThroughGarageFade);

		// Continuing restores the camera and common UI and hides the vignette. One frame later the
		// Credits screen is up and the bubble is gone.
		screen.OnContinue();
		Assert.False(GarageCameraManager.Instance.ShowingSeasonPrize || GarageCameraManager.Instance.SuppressAutoCams);
		Assert.True(CommonUI.Instance.gameObject.activeSelf);
		Assert.False(screen.Vignette.gameObject.activeSelf);
		Frames(1);
		Assert.Equal(ScreenID.Credits, CSRScreenManager.Instance.CurrentScreen);
		Assert.Null(BubbleManager.Instance.GetComponentInChildren<BubbleMessage>());

		// Leaving Credits keeps the UI restored, and the profile still holds a single car, so the
		// award was given once.
		CSRScreenManager.Instance.PopScreen();
		CSRScreenManager.Instance.UpdateImmediately();
		Assert.False(GarageCameraManager.Instance.ShowingSeasonPrize);
		Assert.True(CommonUI.Instance.gameObject.activeSelf);
		Assert.Single(Profile.CarsOwned);
	}

	[Fact]
	public void ACarAwardNamesItAndGoesBackToTheWorkshop()
	{
		// The kill switches are replaced with an empty set before the screen opens; with it, the
		// normal camera button shows and the tweet button does not.
		GameDatabase.Instance.KillSwitches.ProcessAsset("{}");
		// The body text uses the display name Ace rather than the user name.
		Profile.DisplayName = "Ace";
		Profile.UserName = "Racer";
		Wire(new GameObject("Award").AddComponent<InternationalCarAwardScreen>());
		InternationalCarAwardScreen.PrepareScreen("Coupe", false);
		Show(ScreenID.Workshop);
		// Tuning sits between the Workshop and the award, yet continuing lands on the Workshop.
		Show(ScreenID.Tuning);
		Show(ScreenID.InternationalCarAward);
		InternationalCarAwardScreen screen = ActiveScreen<InternationalCarAwardScreen>();
		Assert.False(Profile.GetCurrentCar().IsPro);
		Assert.Equal("Ace, you have won", screen.BodyText.Text);
		Assert.Equal("Turbo Coupe", screen.PrizeNameText.Text);
		Assert.True(screen.NormalCameraButton.gameObject.activeSelf);
		Assert.False(screen.TweetCameraButton.gameObject.activeSelf);
		Assert.Equal(SocialTriggers.InternationalCarAward, SocialController.Instance.CurrentSocialNag);
		screen.OnContinue();
		Frames(1);
		Assert.Equal(ScreenID.Workshop, CSRScreenManager.Instance.CurrentScreen);
	}

	[Fact]
	public void ALiveryGoesOnTheCurrentCarWithoutTheShareBubble()
	{
		Profile.UserName = "Racer";
		// The Muscle livery is awarded while the Coupe is selected. The test expects Gold unlocked
		// for Muscle and applied to the current car, with the prize name reading Turbo Coupe.
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "Muscle" });
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "Coupe" });
		Profile.CurrentlySelectedCarDBKey = "Coupe";
		Wire(new GameObject("Livery").AddComponent<LiveryAwardScreen>());
		LiveryAwardScreen.PrepareScreen("Muscle", "Gold");
		Show(ScreenID.Workshop);
		Show(ScreenID.LiveryAward);
		LiveryAwardScreen screen = ActiveScreen<LiveryAwardScreen>();
		Assert.Equal(new[] { "Gold" }, Profile.UnlockedLiveries["Muscle"]);
		Assert.Equal("Gold", Profile.GetCurrentCar().AppliedLivery);
		Assert.Equal("Racer, you have won a new paint scheme for", screen.BodyText.Text);
		Assert.Equal("Turbo Coupe", screen.PrizeNameText.Text);
		Assert.Equal(SocialTriggers.LiveryAward, SocialController.Instance.CurrentSocialNag);
		// Unlike the car awards, no share bubble appears even after two frames.
		Frames(2);
		Assert.Null(BubbleManager.Instance.GetComponentInChildren<BubbleMessage>());
		screen.OnContinue();
		Frames(1);
		Assert.Equal(ScreenID.Workshop, CSRScreenManager.Instance.CurrentScreen);
		Assert.True(CommonUI.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void TheFriendsPanelOffersTheMiniThenTheRewardCarThenNothingBesideTheEventPane()
	{
		// The event pane width is set before the map shows, and the friends panel offset checked
		// below is read after it.
		CareerModeMapScreen map = Wire(new GameObject("Map").AddComponent<CareerModeMapScreen>());
		map.eventPane.PaneWidthTight = 424f;
		FriendsSignInScreen friends = Wire(new GameObject("Friends").AddComponent<FriendsSignInScreen>());
		Show(ScreenID.CareerModeMap);
		Frames(1);
		// After one frame, the map has recorded the friends screen in MapScreenCache.
		Assert.Same(friends.gameObject, MapScreenCache.FriendsInviteScreenGO);

		// SetUp picks the incentive from the garage: the Mini while it is not owned, the Zonda
		// node once it is, and no car node or incentive text once Hyper is owned as well.
		friends.SetUp();
		Assert.Equal("Sign in to race your friends", friends.bodyText.Text);
		Assert.Equal("Friends", friends.titleText.Text);
		Assert.Equal("Sign in and win a Mini Cooper S", friends.carIncentiveText.Text);
		Assert.Equal("UI_RYF_Mini_Signin_Screen", friends.DataDrivenNodeCar.transform.GetChild(0).gameObject.name);
		Assert.Equal(new Vector3(300f, -416f, 0f), friends.offset.localPosition);

		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = FriendsSignInScreen.RYFMiniDBKey });
		friends.SetUp();
		// Single confirms the Mini node was replaced rather than left beside the new one.
		Assert.Equal("UI_RYF_Zonda_Signin_Screen", friends.DataDrivenNodeCar.transform.Cast<Transform>().Single().gameObject.name);
		Assert.Equal("Earn 60 stars against your friends to win a hypercar", friends.carIncentiveText.Text);

		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "Hyper" });
		friends.SetUp();
		Assert.Equal(0, friends.DataDrivenNodeCar.transform.childCount);
		Assert.False(friends.carIncentiveText.gameObject.activeSelf);
	}

	[Fact]
	public void ShowingTheCareerMapSetsUpTheFriendsPanelUnderIt()
	{
		CareerModeMapScreen map = Wire(new GameObject("Map").AddComponent<CareerModeMapScreen>());
		// The panel is a child of the map, so it is found under the active screen without being
		// pushed itself.
		GameObject panel = new GameObject("Friends");
		panel.transform.parent = map.transform;
		Wire(panel.AddComponent<FriendsSignInScreen>());
		CSRScreenManager.Instance.PushScreen(ScreenID.CareerModeMap);
		// Two frames run here instead of UpdateImmediately before the panel's texts are read.
		Frames(2);
		FriendsSignInScreen friends = CSRScreenManager.Instance.ActiveCSRScreen.GetComponentInChildren<FriendsSignInScreen>();
		Assert.Equal("Friends", friends.titleText.Text);
		Assert.Equal("Sign in to race your friends", friends.bodyText.Text);
		Assert.Equal("Sign in and win a Mini Cooper S", friends.carIncentiveText.Text);
	}

	/// <summary>
	/// Builds an EQ with the mesh filter and renderer it draws into, then runs one frame so its
	/// mesh is built.
	/// </summary>
	private static GameObject AddEQ()
	{
		GameObject eq = new GameObject("EQ");
		eq.AddComponent<MeshFilter>();
		eq.AddComponent<Renderer>();
		eq.AddComponent<NewEQ>();
		Frames(1);
		return eq;
	}

	[Fact]
	public void EQBarsAreBuiltInTheirTintAndRedrawnFromTheSpectrumEachFixedStep()
	{
		// VSMode is static; it is set to International here and put back to Multiplayer at the
		// end, as later tests would otherwise see this value.
		VSDummy.VSMode = VSDummy.eVSMode.International;
		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
		GameObject eq = AddEQ();
		Mesh mesh = eq.GetComponent<MeshFilter>().mesh;
		// 120 vertices make 30 bars of four. The first bar starts at x = -31, vertex 117 in the
		// last bar sits at x = 29, and all bars start at height 0.
		Assert.Equal(120, mesh.vertices.Length);
		Assert.Equal(-31f, mesh.vertices[0].x);
		Assert.Equal(29f, mesh.vertices[117].x);
		Assert.All(mesh.vertices, v => Assert.Equal(0f, v.y));
		// The second bar's triangles, (4, 5, 6) and (7, 6, 5), show each bar is a quad of four
		// consecutive vertices.
		Assert.Equal(new[] { 4, 5, 6, 7, 6, 5 }, mesh.triangles.Skip(6).Take(6));
		Assert.Equal(MultiplayerUtils.GetMultiplayerColor(), eq.GetComponent<Renderer>().material.GetColor("_Tint"));
		// Emptying the vertices shows that the mesh is rebuilt on the next frame.
		mesh.vertices = new Vector3[0];
		Frames(1);
		Assert.Equal(120, mesh.vertices.Length);

		// With the VS screen shown, a new EQ takes this fixed tint instead of the multiplayer
		// colour.
		Wire(new GameObject("VS").AddComponent<VSDummy>());
		Show(ScreenID.VS);
		Assert.Equal(new Color(0.2f, 0.4f, 0.8f, 1f), AddEQ().GetComponent<Renderer>().material.GetColor("_Tint"));
		VSDummy.VSMode = VSDummy.eVSMode.Multiplayer;
	}
}
