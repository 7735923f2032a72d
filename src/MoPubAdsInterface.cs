/*
 * Adapts MoPub interstitial ads to the IAdProvider interface. The constructor subscribes handlers
 * to MoPubManager's static events, and Show, Precache and PrecachingStatus pass the ad space
 * straight to MoPubBinding. Of the subscribed events, only interstitial dismissal acts: it raises
 * AdFinished with a Dismissed status, while the load, failure and expiry handlers are empty. The
 * provider reports itself disabled when the active platform targets the Amazon store.
 */
using ClientResources;
using Core;
using Languages;

public class MoPubAdsInterface : IAdProvider
{
    public event AdFinishedEventHandler AdFinished;

    /// <summary>
    /// Each instance adds its own handlers to the static MoPubManager events, so two live instances
    /// would both raise AdFinished on every dismissal.
    /// </summary>
    public MoPubAdsInterface()
    {
        RegisterEventListeners();
    }

    private void RegisterEventListeners()
    {
        MoPubManager.adViewDidFailToLoadAdEvent += adViewDidFailToLoadAdEvent;
        MoPubManager.adViewDidLoadAdEvent += adViewDidLoadAdEvent;
        MoPubManager.interstitialDidLoadAdEvent += interstitialDidLoadAdEvent;
        MoPubManager.interstitialDidFailToLoadAdEvent += interstitialDidFailToLoadAdEvent;
        MoPubManager.interstitialDidDismissEvent += interstitialDidDismissEvent;
        MoPubManager.interstitialDidExpireEvent += interstitialDidExpireEvent;
    }

    private void DeRegisterEventListeners()
    {
        MoPubManager.adViewDidFailToLoadAdEvent -= adViewDidFailToLoadAdEvent;
        MoPubManager.adViewDidLoadAdEvent -= adViewDidLoadAdEvent;
        MoPubManager.interstitialDidLoadAdEvent -= interstitialDidLoadAdEvent;
        MoPubManager.interstitialDidFailToLoadAdEvent -= interstitialDidFailToLoadAdEvent;
        MoPubManager.interstitialDidDismissEvent -= interstitialDidDismissEvent;
        MoPubManager.interstitialDidExpireEvent -= interstitialDidExpireEvent;
    }


    private void adViewDidFailToLoadAdEvent() { }
    private void adViewDidLoadAdEvent() { }
    private void interstitialDidLoadAdEvent() { }
    private void interstitialDidFailToLoadAdEvent() { }
    
    private void interstitialDidDismissEvent()
    {
        AdDismissedCallback();
    }

    private void interstitialDidExpireEvent() { }

    public string GetRuntimeAdSpaceAppends()
    {
        // A 1024x768 screen gives "Tablet", while 800x1280 gives "Phone" because its width is
        // under 1024.
        return IsDeviceAMoPubTablet() ? "Tablet" : "Phone";
    }

    public void Show( string adSpace )
    {
        MoPubBinding.showInterstitialAd( adSpace );
    }

    public void Precache( string adSpace )
    {
        MoPubBinding.requestInterstitialAd( adSpace, string.Empty );
    }

    public AdPrecachingState PrecachingStatus( string adSpace )
    {
        // Only two states are reported: Precached when MoPub says that space's interstitial is
        // loaded, and NotPrecached in every other case.
        if( MoPubBinding.isInterstitialLoaded( adSpace ) )
        {
            return AdPrecachingState.Precached;
        }
        return AdPrecachingState.NotPrecached;
    }

    public void Reset() { }

    public string Name { get { return GetName(); } }

    public bool IsEnabled 
    { 
        get
        {
            if (BasePlatform.ActivePlatform.GetTargetAppStore() == CSRAppStore.Amazon)
            {
                return false;
            }

            return true; 
        }
    }

    private static bool IsDeviceAMoPubTablet()
    {
        // Width and height are checked separately, so the result depends on orientation as well as
        // size.
        return (BaseDevice.ActiveDevice.GetScreenWidth() >= 1024 && BaseDevice.ActiveDevice.GetScreenHeight() >= 728);
    }

    private void OnAdFinished(AdFinishedEventArgs args)
    {
        // Skipping the call when nothing has subscribed avoids a null delegate invocation.
        if (AdFinished != null)
            AdFinished(this, args);
    }

    private void AdSucceededCallback()
    {
        OnAdFinished(new AdFinishedEventArgs( AdFinishedEventArgs.Status.Succeeded ));
    }

    private void AdFailedCallback()
    {
        OnAdFinished(new AdFinishedEventArgs( AdFinishedEventArgs.Status.Failed ));
    }

    private void AdDismissedCallback()
    {
        OnAdFinished(new AdFinishedEventArgs( AdFinishedEventArgs.Status.Dismissed ));
    }

    public static string GetName() { return "MoPub"; }
}
