namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Device street address.
    /// </summary>
    public class CivicAddress
    {
        /// <summary>
        /// Apartment, suite, etc.
        /// </summary>
        public string Address2 { get; internal set; }

        /// <summary>
        /// City name.
        /// </summary>
        public string City { get; internal set; }

        /// <summary>
        /// ISO country code.
        /// </summary>
        public string CountryCode { get; internal set; }

        /// <summary>
        /// State name.
        /// </summary>
        public string State { get; internal set; }

        /// <summary>
        /// Street name.
        /// </summary>
        public string StreetName { get; internal set; }

        /// <summary>
        /// Street number.
        /// </summary>
        public string StreetNumber { get; internal set; }

        /// <summary>
        /// Zip code.
        /// </summary>
        public string ZipCode { get; internal set; }
    }
}
