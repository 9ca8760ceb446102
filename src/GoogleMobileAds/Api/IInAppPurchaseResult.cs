namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This refers to an in-game purchase that needs to be recorded in the game by calling
    /// FinishPurchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The identifier of the purchased product.
        /// </summary>
        string ProductId
        {
            get;
        }

        /// <summary>
        /// Finishes the purchase transaction. Should be called when your game completes any
        /// callbacks related to the in-app purchase. Failure to do so will result in not unlocking
        /// the item and the transaction will remain pending until payload response is set or until
        /// the transaction expires after three days. For example, some games require user input
        /// before using the in-app item.
        /// </summary>
        void FinishPurchase();
    }
}
