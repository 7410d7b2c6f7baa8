/*
 * Lists native ad kinds; CustomTemplate is the only value declared.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
