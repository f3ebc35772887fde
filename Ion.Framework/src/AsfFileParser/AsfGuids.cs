/*
 * Holds the GUIDs that the parsers compare object ids and stream type ids against, and maps a
 * stream type GUID to StreamType.
 */
using System;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// The object and type GUIDs of the ASF specification, and the recorder's own header objects.
    /// </summary>
    internal static class AsfGuids
    {
        /// <summary>
        /// The top-level objects that ParseFile recognises; the file must begin with HeaderObject.
        /// </summary>
        public static readonly Guid HeaderObject = new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C");
        public static readonly Guid DataObject = new Guid("75B22636-668E-11CF-A6D9-00AA0062CE6C");
        public static readonly Guid SimpleIndexObject = new Guid("33000890-E5B1-11CF-89F4-00A0C90349CB");
        public static readonly Guid IndexObject = new Guid("D6E229D3-35DA-11D1-9034-00A0C90349BE");

        /// <summary>
        /// The objects inside the header object and its header extension, matched in
        /// AsfHeaderObject.ReadObjects.
        /// </summary>
        public static readonly Guid FilePropertiesObject = new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365");
        public static readonly Guid StreamPropertiesObject = new Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365");
        public static readonly Guid HeaderExtensionObject = new Guid("5FBF03B5-A92E-11CF-8EE3-00C00C205365");
        public static readonly Guid ContentDescriptionObject = new Guid("75B22633-668E-11CF-A6D9-00AA0062CE6C");
        public static readonly Guid ExtendedContentDescriptionObject = new Guid("D2D0A440-E307-11D2-97F0-00A0C95EA850");
        public static readonly Guid EncryptionHeaderObject = new Guid("18890C99-D83E-4352-8CF9-ACB165CA639D");
        /// <summary>
        /// Both custom video stream info GUIDs are parsed from the ASFConstants strings when this
        /// class is first used, and both map to the same header object type.
        /// </summary>
        public static readonly Guid CustomVideoStreamInfoHeaderObject = new Guid(Ion.Framework.VideoArchive.ASFConstants.CustomVideoStreamInfoHeaderObject);
        public static readonly Guid CustomVideoStreamInfoV2HeaderObject = new Guid(Ion.Framework.VideoArchive.ASFConstants.CustomVideoStreamInfoV2HeaderObject);

        /// <summary>
        /// The stream type GUIDs that ToStreamType maps.
        /// </summary>
        public static readonly Guid AudioMedia = new Guid("F8699E40-5B4D-11CF-A8FD-00805F5C442B");
        public static readonly Guid VideoMedia = new Guid("BC19EFC0-5B4D-11CF-A8FD-00805F5C442B");
        public static readonly Guid CommandMedia = new Guid("59DACFC0-59E6-11D0-A3AC-00A0C90348F6");
        public static readonly Guid JfifMedia = new Guid("B61BE100-5B4E-11CF-A8FD-00805F5C442B");
        public static readonly Guid DegradableJpegMedia = new Guid("35907DE0-E415-11CF-A917-00805F5C442B");
        public static readonly Guid FileTransferMedia = new Guid("91BD222C-F21C-497A-8B6D-5AA86BFC0185");
        public static readonly Guid BinaryMedia = new Guid("3AFB65E2-47EF-40F2-AC2C-70A90D71D343");

        /// <summary>
        /// Compares the GUID with each media GUID above in turn. A GUID that is not listed gives
        /// StreamType.Unknown rather than an error.
        /// </summary>
        public static StreamType ToStreamType(Guid guid)
        {
            if (guid == AudioMedia) return StreamType.AudioMedia;
            if (guid == VideoMedia) return StreamType.VideoMedia;
            if (guid == CommandMedia) return StreamType.CommandMedia;
            if (guid == JfifMedia) return StreamType.JfifMedia;
            if (guid == DegradableJpegMedia) return StreamType.DegradableJpegMedia;
            if (guid == FileTransferMedia) return StreamType.FileTransferMedia;
            if (guid == BinaryMedia) return StreamType.BinaryMedia;
            return StreamType.Unknown;
        }
    }
}
