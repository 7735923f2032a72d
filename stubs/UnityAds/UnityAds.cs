// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No ad service is reached: no
// placement is ever ready unless a caller makes one ready (MakeReady), and showing a placement
// that is not ready fails at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private static readonly HashSet<string> ready = new HashSet<string>();
		private static bool initialized;
		private static ShowOptions shown;

		/// <summary>The platform this stand-in plays supports ads.</summary>
		public static bool isSupported { get { return true; } }

		/// <summary>Starts a session of the service: no ad is ready yet and none is showing.</summary>
		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
			ready.Clear();
			shown = null;
		}

		public static bool IsReady(string placementId)
		{
			return initialized && ready.Contains(placementId);
		}

		/// <summary>A ready ad plays until the viewer closes it (CloseShownAd); any other fails.</summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (!IsReady(placementId))
			{
				showOptions.resultCallback?.Invoke(ShowResult.Failed);
				return;
			}
			ready.Remove(placementId);
			shown = showOptions;
		}

		/// <summary>Not Unity Ads: an ad has downloaded for the placement.</summary>
		public static void MakeReady(string placementId)
		{
			ready.Add(placementId);
		}

		/// <summary>Not Unity Ads: the viewer closes the ad showing, having skipped it or watched it to the end.</summary>
		public static void CloseShownAd(bool skipped)
		{
			ShowOptions closed = shown;
			shown = null;
			closed?.resultCallback?.Invoke(skipped ? ShowResult.Skipped : ShowResult.Finished);
		}
	}
}
