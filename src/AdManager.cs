using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows ads through the providers it holds: a space is shown by the first enabled provider
/// that the ad configuration names for it and that has an ad precached for it.
/// </summary>
public class AdManager : MonoBehaviour
{
	public enum AdSpace
	{
		RPBoostVideo,
	}

	protected readonly List<IAdProvider> providers = new List<IAdProvider>();

	protected void PrecacheAll()
	{
		foreach (IAdProvider provider in providers)
		{
			foreach (AdSpace adSpace in Enum.GetValues(typeof(AdSpace)))
			{
				if (Serves(provider, adSpace))
				{
					provider.Precache(SpaceName(provider, adSpace));
				}
			}
		}
	}

	public bool HasAdvertToDisplay(AdSpace adSpace)
	{
		return FindProvider(adSpace) != null;
	}

	/// <summary>
	/// onFinished hears how the ad ended; with no ad to show, it hears Failed at once. The
	/// provider is asked for the space's next ad once this one ends.
	/// </summary>
	public void ShowAdvert(AdSpace adSpace, Action<AdFinishedEventArgs> onFinished)
	{
		IAdProvider provider = FindProvider(adSpace);
		if (provider == null)
		{
			onFinished(new AdFinishedEventArgs(AdFinishedEventArgs.Status.Failed));
			return;
		}
		AdFinishedEventHandler handler = null;
		handler = (sender, args) =>
		{
			provider.AdFinished -= handler;
			provider.Precache(SpaceName(provider, adSpace));
			onFinished(args);
		};
		provider.AdFinished += handler;
		provider.Show(SpaceName(provider, adSpace));
	}

	private IAdProvider FindProvider(AdSpace adSpace)
	{
		return providers.FirstOrDefault(provider => provider.IsEnabled && Serves(provider, adSpace) && provider.PrecachingStatus(SpaceName(provider, adSpace)) == AdPrecachingState.Precached);
	}

	private static bool Serves(IAdProvider provider, AdSpace adSpace)
	{
		return GameDatabase.Instance.Ad.ProviderServesAdSpace(provider.Name, adSpace);
	}

	/// <summary>
	/// The space as the provider knows it, e.g. "RPBoostVideoTablet" at MoPub on a tablet.
	/// </summary>
	private static string SpaceName(IAdProvider provider, AdSpace adSpace)
	{
		return adSpace + provider.GetRuntimeAdSpaceAppends();
	}
}
