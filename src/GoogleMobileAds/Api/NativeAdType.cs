namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the native ad type.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate = 0,
        // App Install and Content ads are not yet supported in the Unity plugin.
    }
}
