namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Organization contact.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// Contact full name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Contact email address.
        /// </summary>
        public string Email { get; internal set; }

        /// <summary>
        /// Contact phone number, with its extension.
        /// </summary>
        public string PhoneNumber { get; internal set; }
    }
}
