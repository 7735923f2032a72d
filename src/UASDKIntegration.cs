/*
 * Wires the Wellezo user-acquisition Tracker, with one Adjust tracker, into a Unity scene object
 * and forwards game events to it. Awake stores the singleton, routes zlogger output at Trace level
 * to the "csrdebug" appender, initialises the tracker if a user is already logged in, and
 * subscribes to login and social authentication events. The _initialised flag set by Initialise
 * gates every later tracking call, so events raised before a successful initialise are dropped
 * rather than queued. Purchases are matched to store products for price and currency and need an
 * orderId from the receipt JSON. Quitting tears the tracker down, unsubscribes the handlers and
 * clears the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Wellezo;
using System.Linq;
using Wellezo.Core.ZLogger;
using Wellezo.Metrics.UserAcquisition;
using Wellezo.Metrics.UserAcquisition.ExternalFacades;
using Wellezo.Core.Util;

/// <summary>
/// Registered under the name "csrdebug" by UASDKIntegration.RegisterAppender, so log lines matched
/// by that config are passed to WriteMessage.
/// </summary>
public class CSRDebugZloggerAppender : IAppender
{
    public CSRDebugZloggerAppender()
    {
    }

    public void WriteMessage(LogLevel level, string name, string message, Exception e = null)
    {
    }
}

public class UASDKIntegration : MonoBehaviour
{
    // Singleton instance reference.
    private static UASDKIntegration _instance = null;
    public static UASDKIntegration Instance
    {
        get { return _instance; }
    }

    // Game ID provided by Marketing.
    // This is different for each SKU.
    private const string GameID = "YOUR_GAME_ID";

    // Tracker Environment
    private TrackerEnvironment Environment
    {
        get { return TrackerEnvironment.Production; }
    }

    // Tracks the updating of the _initialise boolean.
    private bool _initialised = false;

    // Register an appender for the UA SDK log listener
    private void RegisterAppender()
    {
        Config.RegisterAppender("csrdebug", new CSRDebugZloggerAppender());
        // The single LogConfig matches every logger name through the ".*" pattern at Trace level
        // and refers to the appender by the "csrdebug" key registered on the line above.
        Config.Current = new Config(new Config.LogConfig[] {
            new Config.LogConfig(true, LogLevel.Trace, ".*", new HashSet<string>(){ "csrdebug" }, null),
        });
    }

    private void Awake()
    {
        // Set first so Instance is usable as soon as this component wakes; a second instance would
        // overwrite it.
        _instance = this;

        // Register an appender.
        RegisterAppender();

        // If signed in, trigger initialise.
        if (UserManager.Instance.isLoggedIn)
        {
            // Covers a user who logged in before this object existed, while later logins arrive
            // through LoggedInEvent. If both happen, the _initialised guard prevents a second
            // initialise.
            Startup();
        }

        // Register events.
        UserManager.LoggedInEvent += UserLoggedIn;
        NativeEvents.fbDidLoginEvent += FacebookLogin;
        // These lines read the controller singletons' Instance properties. Teardown removes the
        // same five handlers.
        GooglePlayGamesController.Instance.PlayerAuthenticatedEvent += GooglePlayGamesLogin;
        GameCenterController.Instance.PlayerAuthenticatedEvent += GameCenterAuthenticate;
        SocialController.Instance.DoesTwitterUserFollowUsEvent += TwitterFollow;
    }
    
    private void UserLoggedIn()
    {
        Startup();
    }

    private void GameCenterAuthenticate()
    {
        SocialNetworkRegistration(Snid.AppleGameCenter);
    }

    private void GooglePlayGamesLogin()
    {
        SocialNetworkRegistration(Snid.GoogleGames);
    }

    /// <summary>
    /// The two string arguments of the Facebook login event are not used; only the network is
    /// reported.
    /// </summary>
    private void FacebookLogin(string a, string b)
    {
        SocialNetworkRegistration(Snid.Facebook);
    }

    private void TwitterFollow(bool followed)
    {
        // Only a confirmed follow counts as a Twitter registration, and false is ignored.
        if (followed)
        {
            SocialNetworkRegistration(Snid.Twitter);
        }
    }

    // Startup.
    private void Startup()
    {
        Initialise();
    }
    
    // Tracker Initialise.
    private void Initialise()
    {
        // Abort if already initialised.
        if (_initialised)
        {
            // Returning here keeps repeated login events from initialising the tracker a second
            // time.
            return;
        }

        // Setup initialisation options.
        var initialisationOptions = new InitializationOptions(UserManager.Instance.currentAccount.Username, GameID, Environment)
        {
            LogLevel = TrackerLogLevel.Warning,
            GameBundleVersion = ApplicationVersion.Current,
        };

        // Create tracking service.
        var track = new UATrackService();

        // The UATrackService created above is passed into these options, which configure the
        // single AdjustTracker handed to Tracker.Initialize.
        var adjustOptions = new AdjustOptions("YOUR_ADJUST_APP_TOKEN", track)
        {
            // Lifecycle events.
            AppOpenToken = "YOUR_APP_OPEN_TOKEN",
            RegistrationToken = "YOUR_REGISTRATION_TOKEN",
            FTUECompleteToken = "YOUR_FTUE_COMPLETE_TOKEN",
            GameUpdatedToken = "YOUR_GAME_UPDATED_TOKEN",

            // IAP events.
            PurchaseToken = "YOUR_PURCHASE_TOKEN",
            PurchaseFailedToken = "YOUR_PURCHASE_FAILED_TOKEN",
            PurchaseNotVerifiedToken = "YOUR_PURCHASE_NOT_VERIFIED_TOKEN",
            PurchaseUnknownToken = "YOUR_PURCHASE_UNKNOWN_TOKEN",

            // In-game events.
            LeveledUpToken = "YOUR_LEVELED_UP_TOKEN",
    
            // System events.
            AdjustDeviceTrackingToken = "YOUR_DEVICE_TRACKING_TOKEN",
    
            // Settings.
            UsingPurchaseVerification = false,
        };

        // Trigger initialisation.
        var result = Tracker.Initialize(initialisationOptions, new TrackerBase[] { new AdjustTracker(adjustOptions) });
        // Stores the boolean result, so a failed initialise leaves the flag false and a later
        // login event can try again. Until then every tracking method returns early.
        _initialised = result;
    }
    
    // FTUE Complete.
    public void FTUEComplete()
    {
        // Abort if not initialised.
        if (!_initialised)
        {
            return;
        }
        
        // Track FTUE.
        Tracker.OnFTUECompleted();
    }
    
    // Social Network Registration.
    private void SocialNetworkRegistration(Snid network)
    {
        // Abort if not initialised.
        if (!_initialised)
        {
            // Registrations from social logins that complete before initialise are lost, not
            // replayed.
            return;
        }
        
        // Track Registration.
        Tracker.OnRegistration(network);
    }

    // Purchase.
    private string GetProductID(string identifier)
    {
        // Returns the store identifier unchanged, so product IDs are matched by exact string
        // equality.
        return identifier;
    }

    private AppStoreProduct GetProduct(PurchaseResult result)
    {
        var products = AppStore.Instance.GetProducts();
        // FirstOrDefault yields null when no store product has a matching ID, which Purchase
        // treats as nothing to track.
        var product = products.FirstOrDefault(x => result.ProductID == GetProductID(x.Identifier));
        return product;
    }

    public void Purchase(PurchaseResult result)
    {
        // Abort if not initialised.
        if (!_initialised)
        {
            return;
        }

        var product = GetProduct(result);
        if (product == null)
        {
            return;
        }

        double price;
        // Parsing uses the current culture. A price string such as "0.99" gives 0.99, while one
        // carrying a currency symbol fails and the purchase is not tracked.
        if (double.TryParse(product.Price, out price))
        {
            var transactionID = GetTransactionID(result);
            // A receipt that does not read as JSON yields an empty ID, so such purchases are
            // skipped.
            if (!string.IsNullOrEmpty(transactionID))
            {
                var transactionInfo = new TransactionInfo(transactionID, result.Receipt, result.Signature);
                Tracker.TrackPurchase(product.CurrencyCode, price, transactionInfo);
            }
        }
    }

    // In-game events.
    public void LevelUp()
    {
        // Abort if not initialised.
        if (!_initialised)
        {
            return;
        }

        // The level is read from the active profile at call time, so the tracked value is whatever
        // the profile holds when LevelUp is called.
        int level = PlayerProfileManager.Instance.ActiveProfile.GetPlayerLevel();
        Tracker.OnLeveledUp(level);
    }
    
    // Pause/Resume.
    void OnApplicationPause(bool pauseStatus)
    {
        // Abort if not initialised.
        if (!_initialised)
        {
            return;
        }

        // Unity passes true when the app goes to the background and false when it returns.
        if (pauseStatus)
        {
            Tracker.OnApplicationPaused();
        }
        else
        {
            Tracker.OnApplicationResumed();
        }
    }

    // Teardown.
    private void Teardown()
    {
        // Runs whether or not initialise succeeded, before the handlers are removed and the flag
        // is cleared.
        Tracker.TearDown();

        // Unregister events.
        UserManager.LoggedInEvent -= UserLoggedIn;
        NativeEvents.fbDidLoginEvent -= FacebookLogin;
        GooglePlayGamesController.Instance.PlayerAuthenticatedEvent -= GooglePlayGamesLogin;
        GameCenterController.Instance.PlayerAuthenticatedEvent -= GameCenterAuthenticate;
        SocialController.Instance.DoesTwitterUserFollowUsEvent -= TwitterFollow;

        // Set initialise state.
        _initialised = false;
    }

    private void OnApplicationQuit()
    {
        // Unity calls OnApplicationQuit when the application quits, and this is the only caller of
        // Teardown.
        Teardown();
    }

    // Helpers.
    private string GetTransactionID(PurchaseResult purchase)
    {
        var json = new JsonDict();
        // The receipt is parsed as JSON and its orderId becomes the transaction ID. If Read fails,
        // the empty string is returned.
        if (json.Read(purchase.Receipt))
        {
            return json.GetString("orderId");
        }
        
        return string.Empty; 
    }
}

/// <summary>
/// A simple dummy implementation of TrackServiceBase that advertises into the void.
/// </summary>
internal class UATrackService : TrackServiceBase
{
    //======================================================================
    // PUBLIC
    //======================================================================
    public UATrackService()
    {
    }

    /// <summary>
    /// Log a association using the supplied parameters.
    /// </summary>
    public override void LogAssociate(string key, string value, string kingdom, string phylum, string genus, string clazz, string family)
    {
    }
}
