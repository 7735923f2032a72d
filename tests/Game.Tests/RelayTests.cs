/*
 * Drives the relay results screen on a booted scene, using a subclass that exposes the screen's
 * current state. A relay is staged by writing human and AI leg times into the profile and making
 * the shipped relay's last leg the current event. The screen and its row prefabs are built by
 * hand, and every screen clip fires OnAnimationFinished at 0.1 s, so frames alone move the state
 * machine on. The tests cover the built rows, totals and layout, who won, the state sequence, the
 * Next and Exit buttons, the upgrade offer and the return from tuning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = RelayResultsScreen.ScreenState;

public class RelayTests : SceneTest
{
	/// <summary>The screen with its state readable.</summary>
	private class ProbeScreen : RelayResultsScreen
	{
		/// <summary>
		/// Exposes the base class's CurrentState so tests can follow transitions without changing
		/// the screen's behaviour.
		/// </summary>
		public State State { get { return CurrentState; } }
	}

	public RelayTests()
	{
		Boot();
		// A theme is set for every test, which gives the header its blue background; the no-theme
		// test clears it and gets black.
		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
	}

	/// <summary>The shipped relay's leg; the legs race the Hatchback, the Muscle and the Sports.</summary>
	private static RaceEventData Leg(int i)
	{
		// The legs are events 320, 321 and 322, so i runs from 0 to 2.
		return GameDatabase.Instance.Career.RaceEventsById[320 + i];
	}

	/// <summary>The relay with the first legs run, its last leg standing for it as the current event.</summary>
	private static void Relay(int racesDone, float lastHuman = 31f)
	{
		// Take keeps racesDone entries from each list. Relay(2) gives human [30, 32] and AI [31,
		// 31.5]; lastHuman matters only when all three legs are run. With 33 the human total is 95
		// against the AI's 93.5, while 31.5 equals the AI's 93.5 exactly.
		Profile.RelayHumanTimes.AddRange(new[] { 30f, 32f, lastHuman }.Take(racesDone));
		Profile.RelayAiTimes.AddRange(new[] { 31f, 31.5f, 31f }.Take(racesDone));
		// Leg 2 is the current event whatever racesDone is, with the LimitedRelay tier.
		RaceEventInfo.Instance.PopulateFromRaceEvent(Leg(2), eCarTier.LimitedRelay, true);
	}

	private static CarGarageInstance Own(string key, int ppIndex, int owned = 0, int fitted = 0)
	{
		// The car joins CarsOwned with every upgrade type at the same owned and fitted level.
		CarGarageInstance car = new CarGarageInstance { CarDBKey = key, CurrentPPIndex = ppIndex };
		Upgrade(car, owned, fitted);
		Profile.CarsOwned.Add(car);
		return car;
	}

	private static void Upgrade(CarGarageInstance car, int owned, int fitted)
	{
		// Every eUpgradeType is overwritten, so levels from an earlier call do not linger.
		foreach (eUpgradeType type in Enum.GetValues(typeof(eUpgradeType)))
			car.UpgradeStatus[type] = new CarUpgradeStatus { levelOwned = owned, levelFitted = fitted };
	}

	private static GameObject Prefab<T>() where T : Component
	{
		GameObject prefab = new GameObject(typeof(T).Name);
		prefab.AddComponent<Animation>();
		Wire(prefab.AddComponent<T>());
		return prefab;
	}

	private static AnimationClip Clip(string function)
	{
		AnimationClip clip = new AnimationClip();
		// The event fires the named method 0.1 s into the clip, so each clip completes within a
		// few frames.
		clip.AddEvent(new AnimationEvent { functionName = function, time = 0.1f });
		return clip;
	}

	private static ProbeScreen Screen()
	{
		GameObject go = new GameObject("RelayResults");
		ProbeScreen screen = go.AddComponent<ProbeScreen>();
		Animation animation = go.AddComponent<Animation>();
		// One clip per name the screen plays, each reporting completion through the same callback.
		foreach (string clip in new[] { "RelayIntro", "RelayCurrentRace", "RelayCompletedRace", "RelayWinner", "RelayLoser" })
			animation.AddClip(Clip("OnAnimationFinished"), clip);
		screen.PlayerRaceItemPrefab = Prefab<RelayRaceItemPlayer>();
		screen.OpponentRaceItemPrefab = Prefab<RelayRaceItemOpponent>();
		screen.TimePrefab = Prefab<RelayRaceTime>();
		screen.NumberPrefab = Prefab<RelayRaceNumber>();
		screen.DifficultyPrefab = Prefab<RelayRaceDifficulty>();
		screen.RelayHeaderPrefab = Prefab<RelayHeader>();
		// A height of 100 puts three rows at y 150, 50 and -50 around the middle, as the layout
		// test asserts.
		screen.RaceItemHeight = 100f;
		screen.RaceItemWidth = 300f;
		screen.TimePositionLerp = 0.5f;
		Wire(screen);
		// Starburst is read after Wire and receives the Animation its effects need.
		screen.Starburst.AddComponent<Animation>();
		return screen;
	}

	private static ProbeScreen Show()
	{
		// The built screen is not returned here; ActiveScreen gives back the instance the manager
		// made current after the push.
		Screen();
		CSRScreenManager.Instance.PushScreen(ScreenID.RelayResults);
		CSRScreenManager.Instance.UpdateImmediately();
		return ActiveScreen<ProbeScreen>();
	}

	/// <summary>Runs frames until the screen is finished; the states it went through.</summary>
	private static string RunToFinished(ProbeScreen screen)
	{
		List<State> seen = new List<State>();
		// At most 30 frames are run. The state is read after each frame, so the starting
		// Initialise state is not recorded, and repeated states are added once.
		for (int i = 0; i < 30 && screen.State != State.Finished; i++)
		{
			Frames(1);
			if (seen.Count == 0 || seen.Last() != screen.State)
				seen.Add(screen.State);
		}
		return string.Join(" ", seen);
	}

	private static string[] Texts<T>(GameObject parent, Func<T, SpriteText> text)
	{
		// Texts come back in hierarchy order, so index i matches leg i.
		return parent.GetComponentsInChildren<T>().Select(c => text(c).Text).ToArray();
	}

	private static Vector3 Row(GameObject parent, int i)
	{
		return parent.transform.GetChild(i).localPosition;
	}

	[Fact]
	public void MidRelayTheScreenBuildsTheLegsTotalsMeterAndHeaderAndLaysThemOut()
	{
		Relay(2);
		Own("Muscle", 380);
		// Blackout is switched on so the test can check the screen turns it off.
		LoadingScreenManager.Instance.ScreenBlackout = true;
		ProbeScreen screen = Show();

		foreach (GameObject parent in new[] { screen.PlayerRacesParent, screen.OpponentRacesParent, screen.PlayerTimesParent, screen.OpponentTimesParent, screen.NumbersParent })
			Assert.Equal(3, parent.transform.childCount);
		Assert.Equal("RelayRaceItemPlayer3", screen.PlayerRacesParent.transform.GetChild(2).gameObject.name);
		Assert.Equal(new[] { "30.000", "32.000", "----" }, Texts<RelayRaceTime>(screen.PlayerTimesParent, t => t.TimeText));
		Assert.Equal(new[] { "1", "2", "3" }, Texts<RelayRaceNumber>(screen.NumbersParent, n => n.NumberText));
		// Leg 1 went to the player (30 against 31) and leg 2 to the AI (31.5 against 32); leg 3 is
		// not run yet.
		Assert.Equal(new[] { true, false, false }, screen.PlayerRacesParent.GetComponentsInChildren<RelayRaceItem>().Select(i => i.WinnerMarker.activeSelf));
		Assert.Equal(new[] { false, true, false }, screen.OpponentRacesParent.GetComponentsInChildren<RelayRaceItem>().Select(i => i.WinnerMarker.activeSelf));
		// The totals show the difference: the total before the latest leg.
		Assert.Equal("30.000", Texts<RelayRaceTime>(screen.PlayerTotalTimeParent, t => t.TimeText).Single());
		Assert.Equal("31.000", Texts<RelayRaceTime>(screen.OpponentTotalTimeParent, t => t.TimeText).Single());
		Assert.Equal("TOTAL TIME ----", screen.TotalTimeLabelLeft.Text);
		Assert.Equal("RACE", screen.NextButton.RaceText.Text);

		RelayRaceDifficulty meter = screen.DifficultyParent.GetComponentInChildren<RelayRaceDifficulty>();
		Assert.Equal(RaceEventDifficulty.Rating.Easy, meter.DifficultyRating);
		Assert.Equal(RaceEventDifficulty.Rating.Hard, meter.OldDifficultyRating);
		Assert.Equal(Leg(2).GetHumanTierColor(), screen.TierColouredSprites[0].color);
		RelayHeader header = screen.HeaderParent.GetComponentInChildren<RelayHeader>();
		Assert.Equal("RELAY: 2 OF 3 RACES RUN", header.Title.Text);
		Assert.Equal(new Color(0.2f, 0.4f, 0.8f, 1f), header.Background.color);

		// Rows 100 apart about the middle, times 106 either side of the gap, the pick ring on leg 3.
		Assert.Equal(new Vector3(0f, 50f, 0f), Row(screen.PlayerRacesParent, 1));
		Assert.Equal(new Vector3(-106f, 150f, 0f), Row(screen.PlayerTimesParent, 0));
		Assert.Equal(new Vector3(106f, -50f, 0f), Row(screen.OpponentTimesParent, 2));
		// The total sits at z 10, like the parents while the screen is animating; after finishing
		// the parents return to z 0.
		Assert.Equal(new Vector3(-106f, -150f, 10f), screen.PlayerTotalTime.transform.localPosition);
		Assert.Equal(-50f, screen.RaceItemOverlay.transform.localPosition.y);
		Assert.Equal(50f, screen.CompleteOverlay.transform.localPosition.y);
		Assert.Equal(10f, screen.PlayerRacesParent.transform.position.z);

		Assert.False(screen.ExitButton.GetComponentInChildren<SpriteText>().IsHidden());
		Assert.False(screen.HasBackButton());
		Assert.Equal(0.2f, CSRScreenManager.Instance.CheckerGradientBackground.Fade);
		Assert.False(LoadingScreenManager.Instance.ScreenBlackout);
		Assert.True(screen.TutorialBubblesBlocked);
	}

	[Theory]
	[InlineData(false, 31.5f, "WINNER", "LOSERS")]
	[InlineData(true, 30f, "WINNER", "LOSER")]
	[InlineData(false, 33f, "LOSER", "WINNERS")]
	public void WithEveryLegRunTheScreenShowsWhoWon(bool switchBack, float lastLeg, string player, string opponent)
	{
		Relay(3, lastLeg);
		// The switch-back flag changes the opponent's result word for the same winner.
		Leg(2).SwitchBackRace = switchBack;
		ProbeScreen screen = Show();

		Assert.Equal(player, screen.PlayerResult.Text);
		Assert.Equal(opponent, screen.OpponentResult.Text);
		Assert.Equal("NEXT", screen.NextButton.RaceText.Text);
		Assert.True(screen.ExitButton.GetComponentInChildren<SpriteText>().IsHidden());
		// With every leg run, no difficulty meter is built.
		Assert.Equal(0, screen.DifficultyParent.transform.childCount);
	}

	[Theory]
	[InlineData(0, false, "LoadingSnapshots AnimatingIntro Finished")]
	[InlineData(1, false, "LoadingSnapshots AnimatingCompletedRace AnimatingCurrentRace Finished")]
	[InlineData(3, false, "LoadingSnapshots AnimatingCompletedRace AnimatingWinnerLoser Finished")]
	[InlineData(1, true, "LoadingSnapshots AnimationCooldown Finished")]
	public void TheScreenRunsFromUpdateAndItsClipEventsToFinished(int racesDone, bool returningFromRace, string states)
	{
		Relay(racesDone);
		ProbeScreen screen = Show();
		if (returningFromRace)
		{
			// Going to VS and popping back makes the screen behave as on return from a race,
			// skipping to a cooldown.
			CSRScreenManager.Instance.PushScreen(ScreenID.VS);
			CSRScreenManager.Instance.UpdateImmediately();
			CSRScreenManager.Instance.PopScreen();
			CSRScreenManager.Instance.UpdateImmediately();
			screen = ActiveScreen<ProbeScreen>();
		}
		Assert.Equal(State.Initialise, screen.State);
		// The exit text is hidden with 0 or 3 legs run and visible mid-relay.
		Assert.Equal(racesDone != 1, screen.ExitButton.GetComponentInChildren<SpriteText>().IsHidden());

		Assert.Equal(states, RunToFinished(screen));
		Assert.False(screen.TutorialBubblesBlocked);
		Assert.Equal(0f, screen.PlayerRacesParent.transform.position.z);
	}

	[Fact]
	public void NextOnTheFirstLegPlaysTheEntryThenStartsTheLegsRace()
	{
		Relay(0);
		Own("Hatchback", 300);
		Profile.CurrentlySelectedCarDBKey = "Hatchback";
		ProbeScreen screen = Show();
		// Pressing Next before the screen finishes leaves the state unchanged.
		screen.OnNextButton();
		Assert.Equal(State.Initialise, screen.State);
		RunToFinished(screen);

		screen.OnNextButton();
		Assert.Equal(State.AnimatingEntryRace, screen.State);
		Assert.True(screen.TutorialBubblesBlocked);
		// Starting the entry switches the current event from the last leg to the first.
		Assert.Same(Leg(0), RaceEventInfo.Instance.CurrentEvent);
		Frames(10);
		Assert.Equal(State.GoneToRace, screen.State);
		Assert.Equal(ScreenID.VS, CSRScreenManager.Instance.CurrentScreen);
	}

	[Theory]
	[InlineData(250, true, false, "TEXT_POPUPS_EXTREME_DIFFICULTY_TITLE", State.Finished)]
	[InlineData(250, false, true, null, State.AnimatingEntryRace)]
	[InlineData(280, false, false, null, State.Finished)]
	public void TheFirstLegWaitsOnAnExtremeRatingOrAMissingCarUnlessTheRelayIsAGrind(int ppIndex, bool selected, bool grind, string popUp, State state)
	{
		// At PP 250 with the car selected, an extreme-rating pop-up holds the screen. A grind
		// relay starts even without a selected car. At 280 with no car selected, the screen stays
		// finished with no pop-up.
		Relay(0);
		Own("Hatchback", ppIndex);
		Profile.CurrentlySelectedCarDBKey = selected ? "Hatchback" : null;
		Leg(2).GrindRelay = grind;
		ProbeScreen screen = Show();
		RunToFinished(screen);

		screen.OnNextButton();
		Assert.Equal(popUp, PopUpManager.Instance.ShownPopUp?.Title);
		Assert.Equal(state, screen.State);
	}

	[Theory]
	[InlineData(1, ScreenID.VS, false)]
	[InlineData(3, ScreenID.RaceRewards, true)]
	public void NextAfterALegRacesTheNextAtOnceAndAfterTheLastShowsTheRewards(int racesDone, ScreenID next, bool resultsSeen)
	{
		Relay(racesDone);
		ProbeScreen screen = Show();
		RunToFinished(screen);

		screen.OnNextButton();
		Frames(1);
		Assert.Equal(next, CSRScreenManager.Instance.CurrentScreen);
		// After the last leg the current event stays on leg 2, and the results-seen flag is set
		// only then.
		Assert.Same(Leg(Math.Min(racesDone, 2)), RaceEventInfo.Instance.CurrentEvent);
		Assert.Equal(resultsSeen, Profile.RelayResultsSeen);
	}

	[Fact]
	public void ExitAsksFirstAndOnConfirmResetsTheRelayAndLeaves()
	{
		Relay(1);
		ProbeScreen screen = Show();
		screen.OnExitButton();
		Assert.Equal("TEXT_POPUPS_RELAY_QUIT_TITLE", PopUpManager.Instance.ShownPopUp.Title);
		// Cancelling keeps the relay and the screen; only confirming clears both time lists and
		// goes Home.
		PopUpManager.Instance.CancelPopUp();
		Frames(1);
		Assert.Equal(1, RelayManager.GetRacesDone());
		Assert.Equal(ScreenID.RelayResults, CSRScreenManager.Instance.CurrentScreen);

		screen.OnExitButton();
		PopUpManager.Instance.ConfirmPopUp();
		Frames(1);
		Assert.Empty(Profile.RelayHumanTimes);
		Assert.Empty(Profile.RelayAiTimes);
		Assert.Equal(ScreenID.Home, CSRScreenManager.Instance.CurrentScreen);
	}

	[Fact]
	public void ThePlayersItemOffersAnUpgradeOnlyForAnOwnedNonEvoCarWithSomethingLeftBeforeTheRelayStarts()
	{
		Relay(0);
		GameObject prefab = Prefab<RelayRaceItemPlayer>();
		string Offer(bool relayStarted = false)
		{
			// Each call builds a new item from the same prefab, so earlier setups do not carry
			// over.
			RelayRaceItemPlayer item = UnityEngine.Object.Instantiate(prefab).GetComponent<RelayRaceItemPlayer>();
			// Index 0 gives the item the name suffix 1.
			item.Setup(Leg(2), 0, relayStarted, true);
			Assert.Equal("RelayRaceItemPlayer1", item.name);
			Assert.Equal(item.UpgradeButton.gameObject.activeSelf, item.UpgradeIcon.gameObject.activeSelf);
			return !item.UpgradeButton.gameObject.activeSelf ? "off" : item.UpgradeButton.GetComponentInChildren<SpriteText>().IsHidden() ? "hidden" : "shown";
		}

		// Unowned gives hidden; owned at level 0 gives shown; a started relay gives hidden; owned
		// 5 with 4 fitted gives shown; fully fitted gives off; a grind relay gives off; an Evo car
		// on the leg gives off.
		Assert.Equal("hidden", Offer());
		CarGarageInstance car = Own("Hatchback", 333);
		Assert.Equal("shown", Offer());
		Assert.Equal("hidden", Offer(true));
		Upgrade(car, 5, 4);
		Assert.Equal("shown", Offer());
		Upgrade(car, 5, 5);
		Assert.Equal("off", Offer());
		Upgrade(car, 2, 2);
		Leg(2).GrindRelay = true;
		Assert.Equal("off", Offer());
		Leg(2).GrindRelay = false;
		Leg(0).HumanCar = "SportsEvo";
		Own("SportsEvo", 600);
		Assert.Equal("off", Offer());
	}

	[Fact]
	public void TheUpgradeButtonSelectsTheLegsCarAndOpensTuning()
	{
		Relay(0);
		CarGarageInstance car = Own("Muscle", 440);
		Profile.CurrentlySelectedCarDBKey = "Hatchback";
		ProbeScreen screen = Show();
		RelayRaceItemPlayer item = screen.PlayerRacesParent.transform.GetChild(1).GetComponent<RelayRaceItemPlayer>();
		// The player's second row is the Muscle leg, showing the owned car's tier and its 440 PP.
		Assert.Equal(new[] { "3", "440" }, new[] { item.CarStats.TierText.Text, item.CarStats.PPText.Text });

		// The button selects the leg's car instead of the previously selected Hatchback, sets up
		// its physics and opens Tuning.
		item.OnUpgradeButton();
		Frames(1);
		Assert.Equal("Muscle", Profile.CurrentlySelectedCarDBKey);
		Assert.Equal("Muscle", Profile.PlayerPhysicsSetup.CarDBKey);
		Assert.Equal(430, Profile.PlayerPhysicsSetup.PerformanceIndex);
		Assert.Equal("Muscle", CarInfoUI.Instance.CurrentCarIDKey);
		Assert.Equal(ScreenID.Tuning, CSRScreenManager.Instance.CurrentScreen);
	}

	[Fact]
	public void WithNoThemeCurrentTheCareerRelaysHeaderGetsTheDefaultLayout()
	{
		TierXManager.Instance.CurrentThemeName = null;
		Relay(1);
		Assert.Equal(new Color(0f, 0f, 0f, 1f), Show().HeaderParent.GetComponentInChildren<RelayHeader>().Background.color);
	}

	[Fact]
	public void TheRevealPlaysTheFlashSoundOncePerEarlierLeg()
	{
		// A Fabric component named RelayFlash counts its plays; three run legs give two flashes.
		Fabric.Component flash = new GameObject("RelayFlash").AddComponent<Fabric.Component>();
		Relay(3);
		RunToFinished(Show());
		Assert.Equal(2, flash.Plays);
	}

	[Fact]
	public void AfterTuningAndBackTheScreenShowsOneRowPerLegWhereItWas()
	{
		Vector3[] Positions(ProbeScreen s)
		{
			// Gathers the world position of every row in each column; array equality also checks
			// that no rows were added.
			return new[] { s.PlayerRacesParent, s.OpponentRacesParent, s.PlayerTimesParent, s.OpponentTimesParent, s.NumbersParent }
				.SelectMany(p => p.transform.Cast<Transform>()).Select(t => t.position).ToArray();
		}
		Relay(0);
		Own("Muscle", 440);
		ProbeScreen screen = Show();
		RunToFinished(screen);
		Vector3[] before = Positions(screen);

		screen.PlayerRacesParent.transform.GetChild(1).GetComponent<RelayRaceItemPlayer>().OnUpgradeButton();
		Frames(1);
		CSRScreenManager.Instance.PopScreen();
		Frames(1);
		screen = ActiveScreen<ProbeScreen>();
		RunToFinished(screen);
		Assert.Equal(before, Positions(screen));
	}
}
