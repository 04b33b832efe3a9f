using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///  Defines various format types of the native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native template.
        /// </summary>
        CustomTemplate
    }
}
