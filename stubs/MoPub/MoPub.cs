// Stand-in for the MoPub Unity plugin (MoPubManager, MoPubBinding; global namespace). No ad
// network is reached: a requested interstitial fails to load, none is ever loaded unless a caller
// plays the SDK's part (MoPubManager.OnInterstitialLoaded), and showing one that is not loaded
// shows nothing.
using System;
using System.Collections.Generic;

public static class MoPubManager
{
#pragma warning disable 67 // banner and expiry callbacks: nothing here raises them
	public static event Action adViewDidFailToLoadAdEvent;
	public static event Action adViewDidLoadAdEvent;
	public static event Action interstitialDidExpireEvent;
#pragma warning restore 67
	public static event Action interstitialDidLoadAdEvent;
	public static event Action interstitialDidFailToLoadAdEvent;
	public static event Action interstitialDidDismissEvent;

	internal static void InterstitialFailedToLoad()
	{
		interstitialDidFailToLoadAdEvent?.Invoke();
	}

	/// <summary>Not MoPub: the SDK reports an interstitial loaded for the ad unit.</summary>
	public static void OnInterstitialLoaded(string adUnitId)
	{
		MoPubBinding.loaded.Add(adUnitId);
		interstitialDidLoadAdEvent?.Invoke();
	}

	/// <summary>Not MoPub: the player closes the interstitial showing.</summary>
	public static void OnInterstitialDismissed()
	{
		if (MoPubBinding.showing)
		{
			MoPubBinding.showing = false;
			interstitialDidDismissEvent?.Invoke();
		}
	}
}

public static class MoPubBinding
{
	internal static readonly HashSet<string> loaded = new HashSet<string>();
	internal static bool showing;

	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		if (!loaded.Contains(adUnitId))
		{
			MoPubManager.InterstitialFailedToLoad();
		}
	}

	public static bool isInterstitialLoaded(string adUnitId)
	{
		return loaded.Contains(adUnitId);
	}

	public static void showInterstitialAd(string adUnitId)
	{
		if (loaded.Remove(adUnitId))
		{
			showing = true;
		}
	}
}
