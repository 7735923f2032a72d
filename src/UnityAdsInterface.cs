/*
 * Adapts Unity Ads to IAdProvider. The constructor initializes the SDK, and Show passes the ad
 * unit with HandleShowResult as its callback. The callback turns each ShowResult into an
 * AdFinished event with a matching status. Readiness comes from Advertisement.IsReady and
 * availability from Advertisement.isSupported.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using TapjoyUnity;

public class UnityAdsInterface : IAdProvider
{
    public event AdFinishedEventHandler AdFinished;

    public UnityAdsInterface()
    {
		// The second argument turns test mode off.
		UnityEngine.Advertisements.Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
    }

    public void Show(string adunit)
    {
        Advertisement.Show(adunit, new ShowOptions()
            {
				resultCallback = HandleShowResult
            }
        );
    }
    public void Precache(string adunit)
    {        
        
    }

    public AdPrecachingState PrecachingStatus(string adunit)
    {
        // The ad unit counts as precached only while Unity Ads reports it ready.
        if (Advertisement.IsReady(adunit))
        {
		    return AdPrecachingState.Precached;
        }
        else
        {
            return AdPrecachingState.NotPrecached;
        }
    }

    public string GetRuntimeAdSpaceAppends()
    {
        return string.Empty;
    }

    public void Reset() { }

    public string Name
    {
        get
        {
            return "UnityAds";
        }
    }

    public bool IsEnabled
    {
        get
        {
            return Advertisement.isSupported;
        }
    }

    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result) {
        Debug.Log("WHAT " + result.ToString());
        // Finished maps to Succeeded, Skipped to Dismissed and Failed to Failed. Any other value
        // raises no event.
        switch (result) {
            case UnityEngine.Advertisements.ShowResult.Finished:
                OnAdFinished(new AdFinishedEventArgs(AdFinishedEventArgs.Status.Succeeded));
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                OnAdFinished(new AdFinishedEventArgs(AdFinishedEventArgs.Status.Dismissed));
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                OnAdFinished(new AdFinishedEventArgs(AdFinishedEventArgs.Status.Failed));
                break;
        }
    }

    private void OnAdFinished(AdFinishedEventArgs args)
    {
        // With no subscribers the event is null, so raising it without this check would throw.
        if (AdFinished != null)
        {
            AdFinished(this, args);
        }
    }
}
