namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is a marker interface for a custom in app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Get the purchased product ID.
        /// </summary>
        string ProductId
        {
            get;
        }

        /// <summary>
        /// Finishes the transaction and records the resolution type. For example, Soomla needs this
        /// to notify the game that the purchase has been completed or failed.
        /// </summary>
        /// <param name="resolution">The purchase resolution type.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
