namespace GoogleMobileAds.Api
{
    using System;
    
    /// <summary>
    /// Google mobile ads supported gender enum.
    /// </summary>
    [Serializable]
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,
        /// <summary>
        /// Male gender.
        /// </summary>
        Male,
        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    }
}
