namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Organization entity.
    /// </summary>
    public class Organization
    {
        /// <summary>
        /// Organization ID
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// Organization display name.
        /// </summary>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// Organization main physical address.
        /// </summary>
        public Address Address { get; internal set; }

        /// <summary>
        /// Organization contact name.
        /// </summary>
        public Contact Contact { get; internal set; }
    }
}
