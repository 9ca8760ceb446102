namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is implemented by the Google In-app Purchase (GPIA) V3 provider and invoked
    /// by Google when an in-app purchase occurs.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Returns the Android public key for Base64-encoded RSA public key that is constructed
        /// from your publisher's private key for signing billing messages. For details about
        /// how to generate your own key pair, see
        /// http://developer.android.com/google/play/billing/billing_integrate.html#billing-service-sign.
        /// </summary>
        string AndroidPublicKey
        {
            get;
        }

        /// <summary>
        /// Triggered when an in-app purchase occurs. Implement this to invoke any custom
        /// transaction processing code.
        /// </summary>
        /// <param name="result">The completed in-app purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns the valid purchase status. Invoked when an in-game purchase is made. Return false
        /// to stop the purchase process.
        /// </summary>
        /// <param name="sku">The product ID of the purchased item.</param>
        /// <returns><c>true</c>, if purchase is valid, <c>false</c> otherwise.</returns>
        bool IsValidPurchase(string sku);
    }
}
