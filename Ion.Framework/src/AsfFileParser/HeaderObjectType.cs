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
        // Members other parts name.
        AsfCustomVideoStreamInfoHeaderObject = 7,
        HEADER_EXTENSION_CUSTOM_MEDIA_VIDEO_STREAM_INFO = 8,
        // Other spellings of the members above, used by other parts (same values).
        EXTENDED_CONTENT_DESCRIPTION_OBJECT = ExtendedContentDescriptionHeaderObject,
        StreamProperty = StreamPropertyObject,
        AsfEncryption = EncryptionHeader,
        AsfStreamPropertyObject = StreamPropertyObject,
        FileProperty = FilePropertyObject,
        HEADER_OBJECT_FILE_PROPERTIES = FilePropertyObject,
        HEADER_OBJECT_STREAM_PROPERTIES = StreamPropertyObject,
        STREAM_PROPERTIES = StreamPropertyObject,
    }
}
