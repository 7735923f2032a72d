/*
 * Tests the game's condition types one at a time. Each test sets up profile, screen, server or
 * world-tour state. It then evaluates a named condition with a JSON details object through the
 * inherited Condition helper and asserts whether the condition passes. Is turns single quotes into
 * double quotes so details can be written inline, Window builds a MinDateTime/MaxDateTime details
 * object, and Race records one TierX_Europe pin as raced. xUnit creates a new instance for every
 * fact, so Boot runs before each test, and several tests put static values back before they
 * return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class GeneratedConditionTests : SceneTest
{
	public GeneratedConditionTests()
	{
		Boot();
	}

	/// <summary>One condition; details written with single quotes.</summary>
	private static bool Is(string type, string details = "{}")
	{
		// Every single quote becomes a double quote, so details can never contain a literal
		// apostrophe; for example "{'MinValue':50}" is parsed as {"MinValue":50}.
		return Condition(type, details.Replace('\'', '"'));
	}

	private static string Window(DateTime min, DateTime max)
	{
		// The "o" format writes round-trip ISO 8601 text that carries the DateTimeKind, so a UTC
		// time keeps its Z suffix; the single quotes are left for Is to convert.
		return "{'MinDateTime':'" + min.ToString("o") + "','MaxDateTime':'" + max.ToString("o") + "'}";
	}

	private static void Race(string sequenceID, int level, bool won)
	{
		// Picks the pin at index level of the named sequence in the TierX_Europe theme and marks
		// it raced, either won or lost, through a new GameStateFacade.
		new GameStateFacade().SetPinToRaced("TierX_Europe", TierXManager.Instance.GetTheme("TierX_Europe").GetSequence(sequenceID).Pins[level], won);
	}

	[Fact]
	public void EconomyConditionsReadGoldCarsPopupsAndProfileFlags()
	{
		// With exactly one car owned, the count window 1..1 passes; owning Coupe is expected to
		// satisfy HasCarForTier for TIER_2 but not TIER_1, and to make SportsEvo buyable in the
		// showroom.
		Profile.Gold = 50;
		Profile.CarsOwned.Add(new CarGarageInstance { CarDBKey = "Coupe" });
		Profile.CurrentlySelectedCarDBKey = "Coupe";
		Assert.True(Is("GoldAmount", "{'MinValue':50}") && Is("CarOwnedCount", "{'MinValue':1,'MaxValue':1}"));
		Assert.True(Is("IsCarOwned", "{'StringValue':'Coupe'}") && Is("IsCurrentCar", "{'StringValue':'Coupe'}"));
		Assert.False(Is("IsCarOwned", "{'StringValue':'Mini'}"));
		Assert.True(Is("HasCarForTier", "{'TierEnum':'TIER_2'}") && Is("IsAvailableToBuyInShowroom", "{'StringValue':'SportsEvo'}"));
		Assert.False(Is("HasCarForTier", "{'TierEnum':'TIER_1'}"));

		// These two checks read different state: HasVisitedMechanicScreen passes once objective
		// 10521 is in ObjectivesCompleted, while the PlayerProfileBoolean of the same name needs
		// the profile property itself set to true.
		Assert.False(Is("HasVisitedMechanicScreen") || Is("PlayerProfileBoolean", "{'StringValue':'HasVisitedMechanicScreen'}"));
		Profile.ObjectivesCompleted.Add(10521);
		Assert.True(Is("HasVisitedMechanicScreen"));
		Profile.HasVisitedMechanicScreen = true;
		Assert.True(Is("PlayerProfileBoolean", "{'StringValue':'HasVisitedMechanicScreen'}"));

		// HasSeenPopupCount looks up PopupSeenCounts by the IntValue key; with no entry for popup
		// 7 a minimum of 1 fails, and after storing 2 the window 2..2 passes.
		Assert.False(Is("HasSeenPopupCount", "{'IntValue':7,'MinValue':1}"));
		Profile.PopupSeenCounts[7] = 2;
		Assert.True(Is("HasSeenPopupCount", "{'IntValue':7,'MinValue':2,'MaxValue':2}"));
		// The debug menu and standalone OSX checks are expected to be false when the tests run.
		Assert.True(Is("AlwaysTrue") && !Is("AlwaysFalse") && !Is("IsDebugMenuActive") && !Is("IsStandaloneOSX"));
	}

	[Fact]
	public void CareerConditionsReadCompletedEventsTiersAndResults()
	{
		// On a fresh profile no career event is complete, no boss is finished, and TIER_1 is
		// reported as the highest unlocked class.
		Assert.False(Is("CareerEventsCompleteAny") || Is("TierBossChallengeFinished", "{'TierEnum':'TIER_1'}"));
		Assert.True(Is("HighestUnlockedClass", "{'TierEnum':'TIER_1'}"));
		// Every per-tier count below rests on this list: the assertions expect seven of these IDs
		// to fall in TIER_1 and two in TIER_2.
		Profile.EventsCompleted.AddRange(new[] { 101, 102, 104, 105, 110, 111, 112, 201, 203 });
		Assert.True(Is("CareerEventsCompleteAny") && Is("EventComplete", "{'IntValue':104}"));
		// Only the listed IntValues are counted: of 101, 103 and 201, just 101 and 201 are
		// complete, so the window 2..2 passes.
		Assert.True(Is("CareerEventsCompleteCount", "{'IntValues':[101,103,201],'MinValue':2,'MaxValue':2}"));
		Assert.True(Is("CompletedEventsPerTier", "{'TierEnum':'TIER_1','MinValue':7,'MaxValue':7}"));
		Assert.True(Is("CompletedEventsPerTier", "{'TierEnum':'TIER_2','MinValue':2,'MaxValue':2}"));
		// The car-specific, manufacturer-specific and restricted counts each find exactly one
		// completed event in the tier they are given.
		Assert.True(Is("CompletedCarSpecificEventsPerTier", "{'TierEnum':'TIER_2','MinValue':1,'MaxValue':1}"));
		Assert.True(Is("CompletedManufacturerSpecificEventsPerTier", "{'TierEnum':'TIER_1','MinValue':1,'MaxValue':1}"));
		Assert.True(Is("CompletedRestrictedEventsPerTier", "{'TierEnum':'TIER_2','MinValue':1,'MaxValue':1}"));
		// With MaxValue 0 and no MinValue, the check passes when TIER_1 has no restricted event,
		// so an upper bound alone expresses "none".
		Assert.True(Is("CompletedRestrictedEventsPerTier", "{'TierEnum':'TIER_1','MaxValue':0}"));
		Assert.True(Is("LadderRacesCompleteCount", "{'TierEnum':'TIER_1','MinValue':2,'MaxValue':2}"));

		// Completing the TIER_1 events finishes its boss challenge and unlocks TIER_2.
		// MinHighestUnlockedClass passes when the highest tier is at least the one given: TIER_1
		// passes with TIER_2 unlocked, and TIER_3 fails.
		Assert.True(Is("TierBossChallengeFinished", "{'TierEnum':'TIER_1'}"));
		Assert.False(Is("TierBossChallengeFinished", "{'TierEnum':'TIER_2'}"));
		Assert.True(Is("HighestUnlockedClass", "{'TierEnum':'TIER_2'}") && Is("MinHighestUnlockedClass", "{'TierEnum':'TIER_1'}"));
		Assert.False(Is("MinHighestUnlockedClass", "{'TierEnum':'TIER_3'}"));

		Profile.RacesEntered = 9;
		Profile.RacesWon = 7;
		Assert.True(Is("RacesEnteredCount", "{'MinValue':9,'MaxValue':9}") && Is("RacesWonCount", "{'MinValue':7,'MaxValue':7}"));
		// HasWonLastRace reads RaceResultsTracker.You.IsWinner; that field is static, so it is
		// reset to a default result to keep later tests from seeing a win.
		Assert.False(Is("HasWonLastRace"));
		RaceResultsTracker.You = new RaceResultData { IsWinner = true };
		Assert.True(Is("HasWonLastRace"));
		RaceResultsTracker.You = new RaceResultData();
		Profile.LegacyObjectivesCompleted.Add(eLegacyObjective.BuyFirstCar);
		// ObjectiveComplete matches the legacy enum list by name, which is separate from the
		// numeric ObjectivesCompleted list used in the first test.
		Assert.True(Is("ObjectiveComplete", "{'ObjectiveEnum':'BuyFirstCar'}"));
		Assert.False(Is("ObjectiveComplete", "{'ObjectiveEnum':'UpgradeCar'}"));
	}

	[Fact]
	public void ScreenAndMapConditionsMatchAnyListedScreenAndTheMapState()
	{
		CSRScreenManager screens = CSRScreenManager.Instance;
		screens.PushScreen(ScreenID.Showroom);
		screens.UpdateImmediately();
		// The order of StringValues does not matter. A list without the current screen fails, and
		// so does a condition with no StringValues at all.
		Assert.True(Is("IsCurrentScreenInList", "{'StringValues':['Showroom','Workshop']}"));
		Assert.True(Is("IsCurrentScreenInList", "{'StringValues':['Workshop','Showroom']}"));
		Assert.False(Is("IsCurrentScreenInList", "{'StringValues':['Workshop','Home']}") || Is("IsCurrentScreenInList"));

		CareerModeMapScreen.CurrentGameMode = eGameMode.WorldTour;
		CareerModeMapScreen.mapPaneSelected = 5;
		Assert.True(Is("CurrentGameMode", "{'GameModeEnum':'WorldTour'}") && Is("CurrentMapPaneSelected", "{'IntValue':5}"));
		Assert.False(Is("CurrentGameMode", "{'GameModeEnum':'Career'}") || Is("CurrentMapPaneSelected", "{'IntValue':4}"));
		// CurrentGameMode and mapPaneSelected are static on the map screen, so they are set back
		// to Career and pane 0 for other tests.
		CareerModeMapScreen.CurrentGameMode = eGameMode.Career;
		CareerModeMapScreen.mapPaneSelected = 0;
	}

	[Fact]
	public void SocialConditionsReadSignInStarsRewardsAndFriendRaces()
	{
		// FacebookUserPermissionStatus passes only when every listed permission was granted, in
		// any order; asking for email, which the login never requested, fails the whole check.
		Assert.False(Is("IsLoggedIntoFacebook") || Is("FacebookUserPermissionStatus", "{'StringValues':['public_profile']}"));
		FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" });
		Assert.True(Is("IsLoggedIntoFacebook") && Is("FacebookUserPermissionStatus", "{'StringValues':['user_friends','public_profile']}"));
		Assert.False(Is("FacebookUserPermissionStatus", "{'StringValues':['public_profile','email']}"));

		Assert.False(Is("IsWaitingForRYFReward"));
		// Best times decide the friend star: 11.5 for MiniCooperS_RWF is expected to earn SILVER
		// but not GOLD, while Coupe's 11.2 earns no BRONZE star.
		Profile.BestCarTimes["MiniCooperS_RWF"] = 11.5f;
		Profile.BestCarTimes["Coupe"] = 11.2f;
		Assert.True(Is("FriendsCarHasWonStar", "{'StringValue':'MiniCooperS_RWF','RYFStarEnum':'SILVER'}"));
		Assert.False(Is("FriendsCarHasWonStar", "{'StringValue':'MiniCooperS_RWF','RYFStarEnum':'GOLD'}") || Is("FriendsCarHasWonStar", "{'StringValue':'Coupe','RYFStarEnum':'BRONZE'}"));
		Assert.True(Is("RYFStarTotalCount", "{'MinValue':1,'MaxValue':1}") && Is("RYFStarTypeCount", "{'RYFStarEnum':'SILVER','MinValue':1,'MaxValue':1}"));
		Assert.True(Is("RYFStarTypeCount", "{'RYFStarEnum':'GOLD','MaxValue':0}"));
		// IsWaitingForRYFReward stays true while a won star is missing from FriendsStarsRewarded,
		// and clears once SILVER is stored for that car.
		Assert.True(Is("IsWaitingForRYFReward"));
		Profile.FriendsStarsRewarded["MiniCooperS_RWF"] = StarType.SILVER;
		Assert.False(Is("IsWaitingForRYFReward"));

		// The entered count is derived as won plus lost: 3 + 2 gives the 5 checked below.
		Profile.FriendRacesWon = 3;
		Profile.FriendRacesLost = 2;
		Assert.True(Is("RYFRacesEnteredCount", "{'MinValue':5,'MaxValue':5}") && Is("RYFRacesWonCount", "{'MinValue':3,'MaxValue':3}") && Is("RYFRacesLoseCount", "{'MinValue':2,'MaxValue':2}"));
	}

	[Fact]
	public void MultiplayerAndSeasonConditionsReadUnlockSwitchWinsAndTheActiveSeason()
	{
		// Multiplayer is locked on a fresh profile and becomes unlocked once events 110, 111 and
		// 112 are complete.
		Assert.False(Is("IsMultiplayerUnlocked") || Is("IsMultiplayerDisabled"));
		Profile.EventsCompleted.AddRange(new[] { 110, 111, 112 });
		Assert.True(Is("IsMultiplayerUnlocked"));
		// DisableMultiplayer is a static switch, so it is turned off again straight after the
		// check.
		MultiplayerUtils.DisableMultiplayer = true;
		Assert.True(Is("IsMultiplayerDisabled"));
		MultiplayerUtils.DisableMultiplayer = false;
		// One online win makes HasWonMultiplayerOnlineRace pass, and setting
		// DailyBattlesLastEventAt is enough for HasPlayedDailyBattles.
		Assert.False(Is("HasWonMultiplayerOnlineRace") || Is("HasPlayedDailyBattles"));
		Profile.OnlineRacesWon = 1;
		Profile.DailyBattlesLastEventAt = new DateTime(2024, 1, 1);
		Assert.True(Is("HasWonMultiplayerOnlineRace") && Is("HasPlayedDailyBattles"));

		// The test adds entries to the returned list and expects the condition to see them. With
		// only leaderboard 9 listed a match still fails. After adding leaderboards 5 and 7, only 7
		// counts as the current season.
		Assert.False(Is("PlayedCurrentSeason"));
		List<RtwEventInstance> active = SeasonServerDatabase.Instance.GetUnfinishedActiveLeaderboardStatuses();
		active.Add(new RtwEventInstance { event_id = 10, leaderboard_id = 9 });
		Profile.SeasonLastPlayedLeaderboardID = 9;
		Assert.False(Is("PlayedCurrentSeason"));
		active.Add(new RtwEventInstance { event_id = 1, leaderboard_id = 5 });
		active.Add(new RtwEventInstance { event_id = 2, leaderboard_id = 7 });
		Profile.SeasonLastPlayedLeaderboardID = 5;
		Assert.False(Is("PlayedCurrentSeason"));
		Profile.SeasonLastPlayedLeaderboardID = 7;
		Assert.True(Is("PlayedCurrentSeason"));
	}

	[Fact]
	public void TimeConditionsReadTheDeviceClockAndTimesSeen()
	{
		// The device-time window passes when now lies inside it; windows that lie wholly in the
		// future or wholly in the past fail.
		DateTime now = CSRDateTime.UtcNow;
		Assert.True(Is("IsCertainDeviceTime", Window(now.AddMinutes(-1), now.AddMinutes(1))));
		Assert.False(Is("IsCertainDeviceTime", Window(now.AddMinutes(1), now.AddMinutes(2))) || Is("IsCertainDeviceTime", Window(now.AddMinutes(-2), now.AddMinutes(-1))));
		// Two hours have passed since the last bundle offer, which exceeds the one-hour difference
		// but falls short of three hours.
		Profile.LastBundleOfferTimeShown = CSRDateTime.Now.AddHours(-2);
		Assert.True(Is("TimePastSinceLastBundleOffer", "{'TimeSpanDifference':'01:00:00'}"));
		Assert.False(Is("TimePastSinceLastBundleOffer", "{'TimeSpanDifference':'03:00:00'}"));
		// With no seen count for popup 4 the check fails; after one sighting first seen two hours
		// ago, a one-hour gap passes and a three-hour gap fails.
		Assert.False(Is("TimePastSincePopupSeen", "{'IntValue':4,'TimeSpanDifference':'01:00:00'}"));
		Profile.PopupSeenCounts[4] = 1;
		Profile.PopupFirstSeenTimes[4] = now.AddHours(-2);
		Assert.True(Is("TimePastSincePopupSeen", "{'IntValue':4,'TimeSpanDifference':'01:00:00'}"));
		Assert.False(Is("TimePastSincePopupSeen", "{'IntValue':4,'TimeSpanDifference':'03:00:00'}"));
	}

	[Fact]
	public void WorldTourConditionsFollowTheCurrentPinResultsAndRaceCounts()
	{
		// Setting CurrentThemeName makes the theme current and the tour available, but unlocking
		// the tour needs the listed events complete.
		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
		Assert.True(Is("CurrentWorldTourTheme", "{'ThemeID':'TierX_Europe'}") && Is("IsWorldTourAvailable"));
		Assert.False(Is("IsWorldTourUnlocked"));
		Profile.EventsCompleted.AddRange(new[] { 501, 502, 503, 504, 505, 510, 511, 512 });
		Assert.True(Is("IsWorldTourUnlocked"));

		// The Race check turns true only after pin 1 is won, and an earlier loss there keeps it
		// false. The Boss check turns true only once pin 2, the sequence's final pin, has been
		// won.
		const string notRace = "{'SequenceID':'Sprint','EventType':'Race'}", notBoss = "{'SequenceID':'Sprint','EventType':'Boss'}";
		Assert.False(Is("NotShowingEventTypeInSequence", notRace));
		Race("Sprint", 0, true);
		Race("Sprint", 1, false);
		Assert.False(Is("NotShowingEventTypeInSequence", notRace));
		Race("Sprint", 1, true);
		Assert.True(Is("NotShowingEventTypeInSequence", notRace) && !Is("NotShowingEventTypeInSequence", notBoss));
		Assert.False(Is("WorldTourLastRaceInSequenceWasFinalPin", "{'StringValue':'Sprint'}"));
		Race("Sprint", 2, true);
		Assert.True(Is("NotShowingEventTypeInSequence", notBoss) && Is("WorldTourLastRaceInSequenceWasFinalPin", "{'StringValue':'Sprint'}"));

		// Counts over the SprintPins set: three wins, on pins 0, 1 and 2, and one loss, the first
		// attempt at pin 1.
		Assert.True(Is("WorldTourRaceResultCount", "{'SequenceID':'Sprint','StringValue':'SprintPins','Won':true,'MinValue':3,'MaxValue':3}"));
		Assert.True(Is("WorldTourRaceResultCount", "{'SequenceID':'Sprint','StringValue':'SprintPins','Won':false,'MinValue':1,'MaxValue':1}"));
		// After a Drag pin is raced, one race has passed since the last SprintPins race and none
		// since the last DragPins race.
		Race("Drag", 0, true);
		Assert.True(Is("WorldTourRacesSincePinRaced", "{'StringValue':'SprintPins','MinValue':1,'MaxValue':1}"));
		Assert.True(Is("WorldTourRacesSincePinRaced", "{'StringValue':'DragPins','MinValue':0,'MaxValue':0}"));
	}

	[Fact]
	public void PerTierSwitchesFailForATierOutsideOneToFive()
	{
		// With no bounds, each per-tier condition passes for the name TIER_5, but fails when
		// TierEnum is the raw number 5 or -1.
		foreach (string type in new[] { "CompletedEventsPerTier", "CompletedCarSpecificEventsPerTier", "CompletedManufacturerSpecificEventsPerTier", "CompletedRestrictedEventsPerTier", "LadderRacesCompleteCount" })
		{
			Assert.True(Is(type, "{'TierEnum':'TIER_5'}"));
			Assert.False(Is(type, "{'TierEnum':5}") || Is(type, "{'TierEnum':-1}"));
		}
	}

	[Fact]
	public void ServerTimeChecksFailUntilServerTimeIsValidAndWindowsAreStrictAtBothEnds()
	{
		// Before SetServerTime every server-time check fails, including the one with no window at
		// all.
		DateTime server = new DateTime(2030, 6, 1, 12, 0, 0, DateTimeKind.Utc);
		string around = Window(server.AddSeconds(-1), server.AddSeconds(1));
		Assert.False(Is("IsServerTimeValid") || Is("IsCertainServerTime", around) || Is("IsCertainServerTime"));
		ServerSynchronisedTime.Instance().SetServerTime(server);
		Assert.True(Is("IsServerTimeValid") && Is("IsCertainServerTime", around));
		// Both window ends are exclusive: a window that starts or ends exactly at the server time
		// fails.
		Assert.False(Is("IsCertainServerTime", Window(server, server.AddSeconds(1))) || Is("IsCertainServerTime", Window(server.AddSeconds(-1), server)));
		// After 30 frames the synchronised clock is expected to have moved on by between 0.5 and
		// 1.5 seconds.
		Frames(30);
		Assert.True(Is("IsCertainServerTime", Window(server.AddSeconds(0.5), server.AddSeconds(1.5))));
	}

	[Fact]
	public void RandomRangeDrawsAnewOnEachEvaluation()
	{
		// The RandomRange condition is drawn again on each IsEligible call. If each draw is an
		// independent half chance, 200 identical outcomes have probability 2 × 0.5^200.
		EligibilityRequirements half = JsonConverter.DeserializeObject<EligibilityRequirements>(
			"{'PossibleGameStates':[{'Conditions':[{'Type':'RandomRange','Details':{'MinFloatValue':0.0,'MaxFloatValue':0.5}}]}]}".Replace('\'', '"'));
		half.Initialise();
		List<bool> draws = Enumerable.Range(0, 200).Select(i => half.IsEligible(new GameStateFacade())).ToList();
		Assert.Contains(true, draws);
		Assert.Contains(false, draws);
	}

	[Fact]
	public void PlayerProfileBooleanAnswersFalseForAnUnknownOrNonBooleanProperty()
	{
		// RacesWon is a real profile property with a non-zero value, yet as an int it still fails
		// the boolean check.
		Profile.RacesWon = 1;
		Assert.False(Is("PlayerProfileBoolean", "{'StringValue':'NoSuchFlag'}") || Is("PlayerProfileBoolean", "{'StringValue':'RacesWon'}"));
	}

	[Fact]
	public void RacesWonSinceStateChangePassesAtMinValueAndEveryIncrementAfter()
	{
		// The check passes at MinValue and then at every IncrementValue wins after it: with 3 and
		// 2, the counts 0 to 8 pass at 3, 5 and 7, and fail at 4, 6 and 8.
		TierXManager.Instance.CurrentThemeName = "TierX_Europe";
		WorldTourThemeProgress progress = Profile.GetWorldTourProgress("TierX_Europe");
		List<int> passes = new List<int>();
		for (int wins = 0; wins <= 8; wins++)
		{
			progress.RacesWonSinceStateChange = wins;
			if (Is("WorldTourRacesWonSinceStateChange", "{'MinValue':3,'IncrementValue':2}"))
				passes.Add(wins);
		}
		Assert.Equal(new[] { 3, 5, 7 }, passes);
	}
}
