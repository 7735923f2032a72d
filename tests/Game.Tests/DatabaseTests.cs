/*
 * Tests the game's data tables after a boot: kill switches, the event tables, the deal, legal and
 * flow-condition configurations, and the requirement data behind narrative scenes and theme
 * progression. Most tests read GameDatabase.Instance and feed JSON to ProcessAsset to see what is
 * kept, dropped or raised.
 */
using System;
using System.IO;
using Xunit;

public class DatabaseTests : SceneTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so Boot runs before every test here.
	/// </summary>
	public DatabaseTests()
	{
		Boot();
	}

	[Fact]
	public void KillSwitchesLoadRaiseTheirEventAndAreTheNextStartsBootSwitches()
	{
		int raised = 0;
		KillSwitchDatabase.RuntimeKillswitchesLoaded handler = () => raised++;
		// The event is static, so the handler is removed in finally; otherwise it would go on
		// counting loads made in other tests.
		KillSwitchDatabase.onRuntimeKillswitchesLoaded += handler;
		try
		{
			KillSwitchDatabase switches = new KillSwitchDatabase();
			Assert.False(switches.IsSwitchedOffAtRuntime(KillSwitchDatabase.KS_ADS_MOPUB));
			switches.ProcessAsset("{\"MoPub\": true, \"UnityAds\": false}");
			Assert.Equal(1, raised);
			Assert.True(switches.IsSwitchedOffAtRuntime(KillSwitchDatabase.KS_ADS_MOPUB));
			// The same instance keeps its boot switches apart from the runtime ones it has just
			// loaded.
			Assert.False(switches.IsSwitchedOffAtBootTime(KillSwitchDatabase.KS_ADS_MOPUB));
		}
		finally
		{
			KillSwitchDatabase.onRuntimeKillswitchesLoaded -= handler;
		}
		// A new instance reads the switches loaded above as its boot switches: MoPub, set true, is
		// off, and UnityAds, set false, is not.
		Assert.True(new KillSwitchDatabase().IsSwitchedOffAtBootTime(KillSwitchDatabase.KS_ADS_MOPUB));
		Assert.False(new KillSwitchDatabase().IsSwitchedOffAtBootTime(KillSwitchDatabase.KS_ADS_UNITY));
	}

	[Fact]
	public void EventsAreLookedUpByIdAndUnsupportedTypesAreSkipped()
	{
		EventsDatabase events = GameDatabase.Instance.Events;
		Assert.Equal(2, events.Seasons.GetEvent(2).SeasonDisplayNumber);
		Assert.True(events.MultiplayerEvents.ContainsEvent(10));
		Assert.False(events.Seasons.ContainsEvent(10));
		Assert.Equal(4, events.GetAllEvents().Count);
		Assert.Empty(new EventsDatabase().GetAllEvents());

		// Debug.Log in the stub writes to Console, so swapping Console.Out captures the message;
		// finally puts the console back even if ProcessAsset throws.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			// Event 5 has type 7, which is unsupported and dropped; event 6, of type 1, is kept.
			events.ProcessAsset("{\"5\":{\"EventType\":7,\"MetadataBlob\":\"{}\"},\"6\":{\"EventType\":1,\"MetadataBlob\":\"{}\"}}");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Unsupported event type encountered : 7", log.ToString());
		Assert.Null(events.GetEvent(5));
		Assert.NotNull(events.GetEvent(6));
	}

	[Fact]
	public void FutureSeasonsAnswerFromTheLeaderboardStatusesHeld()
	{
		EventsDatabase events = GameDatabase.Instance.Events;
		Assert.True(events.IsSeasonFutureEvent(1));
		// An id in the past statuses stops being a future season; an id in the unfinished active
		// statuses also makes its display number current.
		SeasonServerDatabase.Instance.GetPastLeaderboardStatuses().Add(new RtwEventInstance { event_id = 1 });
		Assert.False(events.IsSeasonFutureEvent(1));
		Assert.True(events.IsSeasonFutureEvent(2));
		Assert.False(events.IsSeasonCurrentEventDisplayNumber(2));
		SeasonServerDatabase.Instance.GetUnfinishedActiveLeaderboardStatuses().Add(new RtwEventInstance { event_id = 2 });
		Assert.False(events.IsSeasonFutureEvent(2));
		Assert.True(events.IsSeasonCurrentEventDisplayNumber(2));
	}

	[Fact]
	public void DealLegalAndFlowConfigurationsLoadAndABadDealKeepsThePrevious()
	{
		GameDatabase database = GameDatabase.Instance;
		Assert.True(database.Legal.Configuration.RevenueTracking.Enabled);
		Assert.NotNull(database.FlowConditions.Configuration.FlowConditionRequirements["OfferSuperNitrous"]);
		DealConfiguration deal = database.Deal.Configuration;
		// The JSON is cut off, and the test expects the earlier configuration object to stay in
		// place.
		database.Deal.ProcessAsset("{\"Delivery\": [");
		Assert.Same(deal, database.Deal.Configuration);
	}

	[Fact]
	public void NarrativeAndThemeProgressionDataAnswerFromTheirRequirements()
	{
		NarrativeSceneForEventData data = JsonConverter.DeserializeObject<NarrativeSceneForEventData>(
			"{\"PreRaceSceneID\":\"intro\",\"PreRaceRequirements\":{\"PossibleGameStates\":[{\"Conditions\":[{\"Type\":\"CashAmount\",\"Details\":{\"MinValue\":10}}]}]}}");
		data.Initialise();
		GameStateFacade state = new GameStateFacade();
		// Pre-race needs CashAmount with MinValue 10; post-race sets no requirements and passes
		// from the start.
		Assert.False(data.IsPreRaceSceneEligible(state));
		Assert.True(data.IsPostRaceSceneEligible(state));
		// Exactly 10 cash meets MinValue 10, so the bound includes its own value.
		Profile.Cash = 10;
		Assert.True(data.IsPreRaceSceneEligible(state));
		Assert.False(new EmptyDummyNarrativeSceneForEventData().IsIntroSceneEligible(state));

		ThemeProgressionData progression = new ThemeProgressionData();
		progression.Initialise();
		Assert.False(progression.IncreaseThemeCompletionLevelRequirements.IsEligible(state));
		Assert.False(progression.IntroNarrative.IsIntroSceneEligible(state));
	}
}
