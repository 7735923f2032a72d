/*
 * Exercises the RP boost screen and the video-reward and ad-provider code behind it, each test on
 * a scene built by Boot. Helpers create the screen's child components by hand, push the screen
 * through CSRScreenManager and read its rows back as BoostListItem. Bonus JSON is assembled from
 * string fragments and handed to the RPBonuses database, with event windows set relative to the
 * current UTC time. The tests check row order and membership, the title percentage, when the list
 * is rebuilt and what tapping a row does. They also cover the daily video cap and how Unity Ads
 * and MoPub report precaching and show results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RPBoostTests : SceneTest
{
	/// <summary>
	/// Placement name passed to the Advertisement double; the MoPub unit for the same space is this
	/// name plus the device-size suffix, as loaded in the provider test.
	/// </summary>
	private const string Space = "RPBoostVideo";
	private const VideoForRewardConfiguration.eRewardID RPReward = VideoForRewardConfiguration.eRewardID.VideoForRPBonus;

	/// <summary>
	/// xUnit builds a new instance for every test, so each test boots and runs one frame before any
	/// helper touches the managers.
	/// </summary>
	public RPBoostTests()
	{
		Boot();
		Frames(1);
	}

	/// <summary>
	/// The GameObject is named after T and parented under the given component, so the screen's
	/// fields point at real children in its hierarchy.
	/// </summary>
	private static T Child<T>(Component parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>The screen wired as its prefab would be, then pushed.</summary>
	private static RPBoostScreen ShowScreen()
	{
		// Every field the list and title use is filled in before the push, so the screen has them
		// when the manager activates it.
		RPBoostScreen screen = new GameObject("RPBoostScreen").AddComponent<RPBoostScreen>();
		screen.Title = Child<SpriteText>(screen);
		screen.Description = Child<SpriteText>(screen);
		screen.BoostList = Child<VerticalList>(screen);
		screen.BoostList.TopFade = Child<PackedSprite>(screen.BoostList);
		screen.BoostList.BottomFade = Child<PackedSprite>(screen.BoostList);
		CSRScreenManager.Instance.PushScreen(ScreenID.RPBoost);
		CSRScreenManager.Instance.UpdateImmediately();
		return ActiveScreen<RPBoostScreen>();
	}

	private static List<BoostListItem> Rows(RPBoostScreen screen)
	{
		// Each item is cast to BoostListItem, so any other ListItem type in the list would throw
		// InvalidCastException here.
		return Enumerable.Range(0, screen.BoostList.NumItems).Select(i => (BoostListItem)screen.BoostList.GetItem(i)).ToList();
	}

	private static float[] Multipliers(RPBoostScreen screen)
	{
		return Rows(screen).Select(row => row.Multiplier).ToArray();
	}

	private static void LoadBonuses(params string[] bonuses)
	{
		// The root also sets VideoAdMultiplier 0.1, which is why a watched video later raises the
		// title to "RP BOOST +10%".
		GameDatabase.Instance.RPBonuses.ProcessAsset("{\"VideoAdMultiplier\":0.1,\"Bonuses\":[" + string.Join(",", bonuses) + "]}");
	}

	/// <summary>
	/// The more argument is pasted raw after the multiplier, so it must start with a comma;
	/// Bonus("RP_BONUS_EVENT", "0.3", Window(1, 2)) yields
	/// {"Type":"RP_BONUS_EVENT","Multiplier":0.3,"Window":{...}}.
	/// </summary>
	private static string Bonus(string type, string multiplier, string more = "")
	{
		return "{\"Type\":\"" + type + "\",\"Multiplier\":" + multiplier + more + "}";
	}

	private static string Car(string key, string multiplier, string group = "", string hidden = "false", string more = "")
	{
		// The group is written inside quotes but hidden is written bare, so hidden must be the
		// JSON literal true or false.
		return Bonus("CAR_SPECIFIC_BONUS", multiplier, ",\"MultiplierBonus\":{\"CarDBKey\":\"" + key + "\",\"RPBoostScreenSettings\":{\"GroupDescription\":\"" + group + "\",\"HiddenUnlessActive\":" + hidden + "}}" + more);
	}

	private static string Window(double startHours, double endHours)
	{
		// Both ends are round-trip ("o") strings of UtcNow plus the given hours: Window(1, 2)
		// opens an hour from now, and Window(-1, 1) is open right now.
		return ",\"Window\":{\"Start\":\"" + DateTime.UtcNow.AddHours(startHours).ToString("o") + "\",\"End\":\"" + DateTime.UtcNow.AddHours(endHours).ToString("o") + "\"}";
	}

	/// <summary>Season 1 is past, so cars of season 2 are future ones; the player drives E. A's 0.2
	/// boost has no group description.</summary>
	private static RPBoostScreen ShowBonusList()
	{
		// D and E unlock in season 2, and C and E carry no CashPrice. Event 1 is recorded as a
		// past leaderboard so that season counts as over.
		CarDatabase.Instance.ProcessAsset("[{\"Key\":\"A\",\"CashPrice\":1},{\"Key\":\"B\",\"CashPrice\":1},{\"Key\":\"C\"},{\"Key\":\"D\",\"CashPrice\":1,\"CarUnlocksInSeason\":2},{\"Key\":\"E\",\"CarUnlocksInSeason\":2}]");
		SeasonServerDatabase.Instance.GetPastLeaderboardStatuses().Add(new RtwEventInstance { event_id = 1 });
		Profile.CurrentlySelectedCarDBKey = "E";
		// X is not a key in the car database, the 0.076 event has an empty window, and the 0.35
		// event opens 30 hours from now.
		LoadBonuses(
			Car("A", "0.6", "G"), Car("B", "0.4", "G"),
			Car("A", "0.7", "K"), Car("E", "0.05", "K"),
			Bonus("CAR_SPECIFIC_BONUS", "0.2", ",\"MultiplierBonus\":{\"CarDBKey\":\"A\",\"RPBoostScreenSettings\":{\"GroupDescription\":null}}"), Car("A", "0.9", "", "true"),
			Car("X", "0.91"), Car("C", "0.92"), Car("D", "0.93"),
			Car("E", "0.25"),
			Bonus("RP_BONUS_EVENT", "0.3", Window(1, 2)), Bonus("RP_BONUS_EVENT", "0.35", Window(30, 31)),
			Bonus("RP_BONUS_EVENT", "0.076", ",\"Window\":{}"));
		return ShowScreen();
	}

	[Fact]
	public void ActivatingTheScreenListsTheBonusesAsItsFileSays()
	{
		RPBoostScreen screen = ShowBonusList();

		// Inactive: group G's best row (K is active), the soonest upcoming event, A's own boost.
		// Active: E's own boost (unseen, future season, but the current car), the permanent event,
		// K's row. Then the card placeholder; no video row with no video to show. Hidden: the
		// hidden-unless-active, missing, unseen and future-season boosts, and the later event.
		Assert.Equal(new[] { 0.6f, 0.3f, 0.2f, 0.25f, 0.076f, 0.05f, 0f }, Multipliers(screen));
		// The card placeholder is the last row; it carries no RPBonus, only a CARD_BONUS icon and
		// the count text.
		BoostListItem card = Rows(screen).Last();
		Assert.Null(card.Bonus);
		Assert.Equal(RP_BONUS_TYPE.CARD_BONUS, card.IconType);
		Assert.Equal("0 PRIZE CARDS", card.ReasonText);
		Assert.Equal("G", Rows(screen)[0].ReasonText);
		// The title adds the active rows: 0.25 + 0.076 + 0.05 = 0.376, which shows as 38%.
		Assert.Equal("RP BOOST +38%", screen.Title.Text);
	}

	[Fact]
	public void TheListIsRebuiltOnlyWhenItsMembershipChangesAndAtMostEvery1500Ms()
	{
		RPBoostScreen screen = ShowBonusList();
		// Keeps the row instance so a rebuild can be detected by reference rather than by value.
		ListItem first = screen.BoostList.GetItem(0);
		Thread.Sleep(1600);
		Frames(1);
		Assert.Same(first, screen.BoostList.GetItem(0));

		// Adds a running timed event straight into the manager's list, which changes the list's
		// membership.
		RPBonusManager.Bonuses.Add(new RPBonus { Type = RP_BONUS_TYPE.RP_BONUS_EVENT, Multiplier = 0.01f, Window = new RPBonusWindow { Start = DateTime.UtcNow.AddHours(-1), End = DateTime.UtcNow.AddHours(1) } });
		Frames(1);
		// The same first row shows no rebuild within 1500 ms, but the title already counts the new
		// event: 0.376 + 0.01 = 0.386, shown as 39%.
		Assert.Same(first, screen.BoostList.GetItem(0));
		Assert.Equal("RP BOOST +39%", screen.Title.Text);

		Thread.Sleep(1600);
		Frames(1);
		// A timed event runs now, so the upcoming one is no longer listed.
		Assert.Equal(new[] { 0.6f, 0.2f, 0.25f, 0.076f, 0.01f, 0.05f, 0f }, Multipliers(screen));
	}

	[Fact]
	public void ActiveCardAndHiddenUnlessActiveBonusesAreListedAndAmazonGetsNoVideoRow()
	{
		// An ad is ready, yet only three rows appear below, so Amazon gets no video row.
		Advertisement.MakeReady(Space);
		BasePlatform.ActivePlatform.TargetAppStore = CSRAppStore.Amazon;
		SeasonServerDatabase.Instance.GetPastLeaderboardStatuses().Add(new RtwEventInstance { event_id = 1 });
		Profile.CurrentlySelectedCarDBKey = "MiniCooperS_RWF";
		// The MiniCooperS_RWF boost is hidden unless active but is listed because that is the
		// current car; the 0.15 CARD_BONUS fills the card row.
		LoadBonuses(Bonus("CARD_BONUS", "0.15"), Car("MiniCooperS_RWF", "0.3", "", "true"), Car("Coupe", "0.2", "", "false", Window(-1, 1)), Bonus("RP_BONUS_EVENT", "0.4", Window(1, 2)));

		// Coupe's open window counts as a running event, so the upcoming one stays out.
		Assert.Equal(new[] { 0.2f, 0.3f, 0.15f }, Multipliers(ShowScreen()));
	}

	[Fact]
	public void TappingTheVideoRowPlaysTheVideoAndAWatchedOneAwardsTheBoost()
	{
		Advertisement.MakeReady(Space);
		RPBoostScreen screen = ShowScreen();
		// With an ad ready and no other bonuses, the video row comes first.
		BoostListItem videoRow = Rows(screen)[0];
		Assert.IsType<RPBonusAd>(videoRow.Bonus);

		videoRow.OnTap();
		// The video is playing, so none is left to offer: the row goes at once.
		Assert.DoesNotContain(Rows(screen), row => row.Bonus is RPBonusAd);
		// false means the video was watched; the provider test maps false to Succeeded.
		Advertisement.CloseShownAd(false);
		Assert.True(videoRow.Bonus.AwardThisBonus());
		// A watched video sets a boost end time between 29 and 30 minutes ahead.
		Assert.InRange(Profile.VideoForRPBonusEndTime, DateTime.UtcNow.AddMinutes(29), DateTime.UtcNow.AddMinutes(30));
		Frames(1);
		Assert.Equal("RP BOOST +10%", screen.Title.Text);
	}

	[Fact]
	public void TappingACarBoostOpensTheShowroomWithItsGroupsCars()
	{
		RPBoostScreen screen = ShowBonusList();
		// Row 5 is E's 0.05 boost in group K. K holds E and A, so the showroom lists both, the
		// current car first.
		Rows(screen)[5].OnTap();
		CSRScreenManager.Instance.UpdateImmediately();
		Assert.Equal(ScreenID.Showroom, CSRScreenManager.Instance.CurrentScreen);
		Assert.Equal(new[] { "E", "A" }, ShowroomScreen.CarList.Select(car => car.Key));

		CSRScreenManager.Instance.PopScreen();
		CSRScreenManager.Instance.UpdateImmediately();
		// Popping back gives a fresh screen, so rows are read again. Row 3 is E's own 0.25 boost,
		// whose showroom holds only E.
		Rows(ActiveScreen<RPBoostScreen>())[3].OnTap();
		Assert.Equal(new[] { "E" }, ShowroomScreen.CarList.Select(car => car.Key));
	}

	[Fact]
	public void OnlyWatchedVideosAreRewardedUpToTheDaysCap()
	{
		VideoForRewardsManager videos = VideoForRewardsManager.Instance;
		Advertisement.MakeReady(Space);
		videos.StartFlow(RPReward);
		// true means dismissed, so this video earns nothing.
		Advertisement.CloseShownAd(true);
		// No ad was made ready for this flow, and the end time staying at MinValue shows nothing
		// was awarded.
		videos.StartFlow(RPReward);
		Assert.Equal(DateTime.MinValue, Profile.VideoForRPBonusEndTime);

		// Three watched videos bring the cap from not hit to hit.
		for (int i = 0; i < 3; i++)
		{
			Assert.False(videos.VideoAdCapHit(RPReward));
			Advertisement.MakeReady(Space);
			videos.StartFlow(RPReward);
			Advertisement.CloseShownAd(false);
		}
		Assert.True(videos.VideoAdCapHit(RPReward));
		// The reward day is compared with local DateTime.Now.Date, not UTC; moving it to yesterday
		// clears the cap.
		Profile.VideoForRewardDay = DateTime.Now.Date.AddDays(-1);
		Assert.False(videos.VideoAdCapHit(RPReward));
	}

	[Fact]
	public void TheVideoSpaceIsServedOnlyByTheProvidersItsConfigurationNames()
	{
		AdManager.AdSpace space = AdManager.AdSpace.RPBoostVideo;
		// The space only reports an advert once Unity Ads has the placement ready.
		Assert.False(CSRAdManager.Instance.HasAdvertToDisplay(space));
		Advertisement.MakeReady(Space);
		Assert.True(CSRAdManager.Instance.HasAdvertToDisplay(space));

		// With Unity Ads switched off at boot, a loaded MoPub interstitial, which can only be
		// dismissed, is not offered for the video.
		GameDatabase.Instance.KillSwitches.ProcessAsset("{\"UnityAds\":true}");
		// The kill switch is loaded first and Restart re-boots, so the switch is in force when the
		// providers are set up.
		Restart();
		Frames(1);
		Advertisement.MakeReady(Space);
		// The unit name carries the Tablet suffix, which MoPub returns at the default 1024x768
		// resolution.
		MoPubManager.OnInterstitialLoaded(Space + "Tablet");
		Assert.False(CSRAdManager.Instance.HasAdvertToDisplay(space));
		Assert.DoesNotContain(Rows(ShowScreen()), row => row.Bonus is RPBonusAd);
	}

	[Fact]
	public void UnityAdsAnswersFromItsSdkAndMapsEachShowResult()
	{
		UnityAdsInterface unity = new UnityAdsInterface();
		List<AdFinishedEventArgs.Status> finished = new List<AdFinishedEventArgs.Status>();
		unity.AdFinished += (sender, args) => finished.Add(args.Result);
		Assert.Equal("UnityAds", unity.Name);
		Assert.True(unity.IsEnabled);
		Assert.Equal(string.Empty, unity.GetRuntimeAdSpaceAppends());
		// Nothing is ready yet, so the first Show below finishes as Failed.
		Assert.Equal(AdPrecachingState.NotPrecached, unity.PrecachingStatus(Space));

		unity.Show(Space);
		Advertisement.MakeReady(Space);
		Assert.Equal(AdPrecachingState.Precached, unity.PrecachingStatus(Space));
		unity.Show(Space);
		// true maps to Dismissed and false to Succeeded; with the earlier failure, this gives the
		// three statuses asserted.
		Advertisement.CloseShownAd(true);
		Advertisement.MakeReady(Space);
		unity.Show(Space);
		Advertisement.CloseShownAd(false);
		Assert.Equal(new[] { AdFinishedEventArgs.Status.Failed, AdFinishedEventArgs.Status.Dismissed, AdFinishedEventArgs.Status.Succeeded }, finished);
	}

	[Fact]
	public void MoPubAnswersFromItsSdkIsOffForAmazonAndNamesTheDeviceSize()
	{
		MoPubAdsInterface mopub = new MoPubAdsInterface();
		List<AdFinishedEventArgs.Status> finished = new List<AdFinishedEventArgs.Status>();
		mopub.AdFinished += (sender, args) => finished.Add(args.Result);
		Assert.Equal("MoPub", mopub.Name);
		Assert.True(mopub.IsEnabled);
		BasePlatform.ActivePlatform.TargetAppStore = CSRAppStore.Amazon;
		// Switching the target store to Amazon disables the provider.
		Assert.False(mopub.IsEnabled);

		// The default resolution reports Tablet; both 1024x600 and 800x1280 report Phone. 1024x768
		// is restored so later code sees Tablet again.
		Assert.Equal("Tablet", mopub.GetRuntimeAdSpaceAppends());
		Screen.SetResolution(1024, 600, true);
		Assert.Equal("Phone", mopub.GetRuntimeAdSpaceAppends());
		Screen.SetResolution(800, 1280, true);
		Assert.Equal("Phone", mopub.GetRuntimeAdSpaceAppends());
		Screen.SetResolution(1024, 768, true);

		// Precache alone leaves the unit unprecached; only the load callback marks it Precached,
		// and dismissal both clears that and reports Dismissed.
		mopub.Precache("Unit");
		Assert.Equal(AdPrecachingState.NotPrecached, mopub.PrecachingStatus("Unit"));
		MoPubManager.OnInterstitialLoaded("Unit");
		Assert.Equal(AdPrecachingState.Precached, mopub.PrecachingStatus("Unit"));
		mopub.Show("Unit");
		MoPubManager.OnInterstitialDismissed();
		Assert.Equal(AdPrecachingState.NotPrecached, mopub.PrecachingStatus("Unit"));
		Assert.Equal(new[] { AdFinishedEventArgs.Status.Dismissed }, finished);
	}
}
