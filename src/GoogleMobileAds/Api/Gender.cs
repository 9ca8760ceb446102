namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Designates an AdRequest's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown. This is the default.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The gender is male.
        /// </summary>
        Male = 1,
        /// <summary>
        /// The gender is female.
        /// </summary>
        Female = 2,
    }
}
