/*
 * Native ad kinds; CustomTemplate is the only member, so it equals zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
