namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition specifies the desired placement position for the BannerView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position at the top of the screen.
        /// </summary>
        Top  = 0,

        /// <summary>
        /// Position at the bottom of the screen. This is the default.
        /// </summary>
        Bottom  = 1,

        /// <summary>
        /// Position in the top-left corner of the screen.
        /// </summary>
        TopLeft  = 2,

        /// <summary>
        /// Position in the top-right corner of the screen.
        /// </summary>
        TopRight  = 3,

        /// <summary>
        /// Position in the bottom-left corner of the screen.
        /// </summary>
        BottomLeft  = 4,

        /// <summary>
        /// Position in the bottom-right corner of the screen.
        /// </summary>
        BottomRight  = 5,
    }
}
