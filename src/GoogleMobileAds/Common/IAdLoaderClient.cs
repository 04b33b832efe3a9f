using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Common interface for loading an ad using native template.
    /// </summary>
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results come only through the two events, so handlers should be attached before calling
        /// LoadAd.
        /// </summary>
        void LoadAd(AdRequest request);
    }
   
}
