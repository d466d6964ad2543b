namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a predefined position of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner is placed at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Banner is placed at the bottom of the screen.
        /// </summary>
        Bottom
    }
}
