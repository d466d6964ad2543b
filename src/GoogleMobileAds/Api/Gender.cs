namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user is a male.
        /// </summary>
        Male,

        /// <summary>
        /// The user is a female.
        /// </summary>
        Female
    }
}
