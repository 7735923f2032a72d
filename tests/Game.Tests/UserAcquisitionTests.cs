/*
 * Checks which user acquisition events reach the tracker. Each test boots the game and drives
 * sign-in, purchases, registrations, pauses and quit through the game's own singletons, then
 * compares the ordered strings in Tracker.Tracked. Events before a signed-in user starts tracking
 * are dropped, as are the ones tested after quit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wellezo.Metrics.UserAcquisition;
using Xunit;

public class UserAcquisitionTests : SceneTest
{
	private const string Paid = "{\"orderId\":\"GPA.1\"}";

	public UserAcquisitionTests()
	{
		// Tracker.Tracked is static, so it is cleared before the boot to keep each test's list to
		// its own events.
		Tracker.Tracked.Clear();
		Boot();
	}

	private static void SignIn(string username)
	{
		UserManager.Instance.OnLoggedIn(new UserAccount { Username = username });
	}

	/// <summary>
	/// The receipt is JSON whose orderId ends up in the tracked purchase; the signature stays
	/// fixed.
	/// </summary>
	private static void Buy(string productID, string receipt)
	{
		UASDKIntegration.Instance.Purchase(new PurchaseResult { ProductID = productID, Receipt = receipt, Signature = "sig" });
	}

	private static void Stock()
	{
		// gold.free carries the price text free, which the skipped-purchase test expects to be
		// dropped.
		AppStore.Instance.OnProductsReceived(new List<AppStoreProduct>
		{
			new AppStoreProduct { Identifier = "gold.small", Price = "0.99", CurrencyCode = "USD" },
			new AppStoreProduct { Identifier = "gold.free", Price = "free", CurrencyCode = "USD" },
		});
	}

	/// <summary>
	/// Sends one registration per network, then answers the Twitter follow check first false and
	/// then true.
	/// </summary>
	private static void Register()
	{
		NativeEvents.fbDidLogin("token", "id");
		GooglePlayGamesController.Instance.OnPlayerAuthenticated();
		GameCenterController.Instance.OnPlayerAuthenticated();
		SocialController.Instance.OnDoesTwitterUserFollowUs(false);
		SocialController.Instance.OnDoesTwitterUserFollowUs(true);
	}

	[Fact]
	public void TrackingStartsOnceWhenAUserSignsInOrIsSignedInAtWake()
	{
		Assert.Empty(Tracker.Tracked);
		// A repeat sign-in by the same user starts nothing new, but a fresh UASDKIntegration
		// component starts tracking again on the next sign-in.
		SignIn("ana");
		SignIn("ana");
		Assert.Equal(new[] { "Initialize ana" }, Tracker.Tracked);

		new GameObject("NextScene").AddComponent<UASDKIntegration>();
		SignIn("ana");
		Assert.Equal(new[] { "Initialize ana", "Initialize ana" }, Tracker.Tracked);
	}

	[Fact]
	public void AFailedStartIsRetriedAtTheNextSignIn()
	{
		// An empty user name does not start tracking, so the Facebook login after it is not
		// tracked and the next real sign-in starts tracking.
		SignIn("");
		NativeEvents.fbDidLogin("token", "id");
		SignIn("ana");
		Assert.Equal(new[] { "Initialize ana" }, Tracker.Tracked);
	}

	[Fact]
	public void RegistrationsAreTrackedOnceStartedAndATwitterUnfollowIsNot()
	{
		// Registrations before the start are dropped. Afterwards each network is tracked once,
		// Twitter only for the follow answer true.
		Register();
		SignIn("ana");
		Register();
		Assert.Equal(new[] { "Initialize ana", "Registration Facebook", "Registration GoogleGames", "Registration AppleGameCenter", "Registration Twitter" }, Tracker.Tracked);
	}

	[Fact]
	public void FtueCompletionAndLevelUpAreTracked()
	{
		SignIn("ana");
		UASDKIntegration.Instance.FTUEComplete();
		// With two events completed, the level sent is 3.
		Profile.EventsCompleted.AddRange(new[] { 101, 102 });
		UASDKIntegration.Instance.LevelUp();
		Assert.Equal(new[] { "Initialize ana", "FTUECompleted", "LeveledUp 3" }, Tracker.Tracked);
	}

	[Fact]
	public void APurchaseIsTrackedWithTheProductsPriceAndTheReceiptsOrderId()
	{
		Stock();
		SignIn("ana");
		Buy("gold.small", Paid);
		// The purchase is tracked as currency, price and the receipt's order id.
		Assert.Equal("Purchase USD 0.99 GPA.1", Tracker.Tracked.Last());
	}

	[Fact]
	public void APurchaseIsSkippedBeforeStartOrWithoutProductPriceOrOrderId()
	{
		Stock();
		// Each purchase here is dropped: one made before start, an unknown product, a non-numeric
		// price, a receipt without orderId and a receipt that is not JSON.
		Buy("gold.small", Paid);
		SignIn("ana");
		Buy("gold.big", Paid);
		Buy("gold.free", Paid);
		Buy("gold.small", "{\"purchaseToken\":\"x\"}");
		Buy("gold.small", "not json");
		Assert.Equal(new[] { "Initialize ana" }, Tracker.Tracked);
	}

	[Fact]
	public void APurchaseWithoutAReceiptIsSkipped()
	{
		Stock();
		SignIn("ana");
		Buy("gold.small", null);
		Assert.Equal(new[] { "Initialize ana" }, Tracker.Tracked);
	}

	[Fact]
	public void PausingAndResumingAreTrackedOnceStarted()
	{
		// The pause before sign-in is not tracked.
		Scene.ApplicationPause(true);
		SignIn("ana");
		Scene.ApplicationPause(true);
		Scene.ApplicationPause(false);
		Assert.Equal(new[] { "Initialize ana", "Paused", "Resumed" }, Tracker.Tracked);
	}

	[Fact]
	public void QuittingTearsTheTrackerDownAndUnsubscribes()
	{
		SignIn("ana");
		// Quit records TearDown; the later sign-in, registrations and pause record nothing.
		Scene.ApplicationQuit();
		SignIn("bo");
		Register();
		Scene.ApplicationPause(true);
		Assert.Equal(new[] { "Initialize ana", "TearDown" }, Tracker.Tracked);
	}
}
