namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is implemented by custom providers and invoked when a custom in-app purchase is made.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Triggered when an in-app purchase occurs. Implement this to invoke any custom
        /// transaction processing code. If an exception occurs, the game will be notified
        /// that the purchase failed.
        /// </summary>
        /// <param name="purchase">The custom in-app purchase object.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
