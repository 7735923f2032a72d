// Stand-in for the Wellezo SDK's user-acquisition tracker (Wellezo.Metrics.UserAcquisition) and its
// Adjust facade: an analytics service, not the SDK's code. Initialisation takes when it names a user
// and is given a tracker; from then until teardown each call is kept in Tracker.Tracked and logged
// through ZLogger at the log level of the options. Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using Wellezo.Core.ZLogger;

namespace Wellezo.Metrics.UserAcquisition
{
	public enum TrackerEnvironment
	{
		Sandbox,
		Production,
	}

	public enum TrackerLogLevel
	{
		Info,
		Warning,
		Error,
	}

	/// <summary>Social network ids.</summary>
	public enum Snid
	{
		Facebook,
		Twitter,
		GoogleGames,
		AppleGameCenter,
	}

	public class InitializationOptions
	{
		public InitializationOptions(string userId, string gameId, TrackerEnvironment environment)
		{
			UserId = userId;
		}

		public string UserId { get; }
		public TrackerLogLevel LogLevel { get; set; }
		public string GameBundleVersion { get; set; }
	}

	public abstract class TrackerBase
	{
	}

	public abstract class TrackServiceBase
	{
		public abstract void LogAssociate(string key, string value, string kingdom, string phylum, string genus, string clazz, string family);
	}

	public class TransactionInfo
	{
		public TransactionInfo(string transactionId, string receipt, string signature)
		{
			TransactionId = transactionId;
		}

		public string TransactionId { get; }
	}

	public static class Tracker
	{
		/// <summary>The calls the tracker was told while initialised, in order.</summary>
		public static readonly List<string> Tracked = new List<string>();

		/// <summary>The options of the session in progress; null while not initialised.</summary>
		private static InitializationOptions session;

		public static bool Initialize(InitializationOptions options, TrackerBase[] trackers)
		{
			session = !string.IsNullOrEmpty(options.UserId) && trackers.Length > 0 ? options : null;
			if (session == null)
			{
				Log(TrackerLogLevel.Error, "initialisation failed: a user and a tracker are needed");
				return false;
			}
			Keep("Initialize " + options.UserId);
			return true;
		}

		public static void OnFTUECompleted() { Keep("FTUECompleted"); }

		public static void OnRegistration(Snid network) { Keep("Registration " + network); }

		public static void TrackPurchase(string currencyCode, double price, TransactionInfo transactionInfo)
		{
			Keep("Purchase " + currencyCode + " " + price.ToString(CultureInfo.InvariantCulture) + " " + transactionInfo.TransactionId);
		}

		public static void OnLeveledUp(int level) { Keep("LeveledUp " + level); }

		public static void OnApplicationPaused() { Keep("Paused"); }

		public static void OnApplicationResumed() { Keep("Resumed"); }

		public static void TearDown()
		{
			Keep("TearDown");
			session = null;
		}

		private static void Keep(string call)
		{
			if (session == null)
			{
				Log(TrackerLogLevel.Warning, "not initialised, dropped: " + call);
				return;
			}
			Tracked.Add(call);
			Log(TrackerLogLevel.Info, call);
		}

		private static void Log(TrackerLogLevel level, string message)
		{
			if (level >= (session?.LogLevel ?? TrackerLogLevel.Warning))
				Config.Write((LogLevel)Enum.Parse(typeof(LogLevel), level.ToString()), "Wellezo.Metrics.UserAcquisition.Tracker", message);
		}
	}
}

namespace Wellezo.Metrics.UserAcquisition.ExternalFacades
{
	public class AdjustOptions
	{
		public AdjustOptions(string appToken, TrackServiceBase trackService)
		{
		}

		public string AppOpenToken { get; set; }
		public string RegistrationToken { get; set; }
		public string FTUECompleteToken { get; set; }
		public string GameUpdatedToken { get; set; }
		public string PurchaseToken { get; set; }
		public string PurchaseFailedToken { get; set; }
		public string PurchaseNotVerifiedToken { get; set; }
		public string PurchaseUnknownToken { get; set; }
		public string LeveledUpToken { get; set; }
		public string AdjustDeviceTrackingToken { get; set; }
		public bool UsingPurchaseVerification { get; set; }
	}

	public class AdjustTracker : TrackerBase
	{
		public AdjustTracker(AdjustOptions options)
		{
		}
	}
}
