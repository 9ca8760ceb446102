namespace GoogleMobileAds.Api
{
    /// <summary>
    /// PurchaseResolutionType specifies the purchase result.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The in-game purchase failed and should not be unlocked.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// The in-game purchase succeeded and should be unlocked.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The in-game purchase was cancelled and the item should be voided.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// The in-game product ID is invalid or this product type cannot be purchased directly in
        /// the game.
        /// </summary>
        InvalidProduct = 3,
    }
}
