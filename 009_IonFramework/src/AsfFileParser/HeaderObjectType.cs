namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Kinds of the objects held by the ASF header object.
    /// </summary>
    public enum HeaderObjectType
    {
        Unknown,
        FilePropertyObject,
        StreamPropertyObject,
        HeaderExtensionObject,
        ContentDescriptionObject,
        ExtendedContentDescriptionHeaderObject,
        /// <summary>
        /// The recorder's encryption header (scheme, IV and encrypted key of an AES-XTS file).
        /// </summary>
        EncryptionHeader,
    }
}
