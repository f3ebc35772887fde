using System;

namespace Ion.Framework.VideoArchive
{
    /// <summary>
    /// The Asf constants class.
    /// </summary>
    internal static class ASFConstants
    {
        #region Constant Strings
        /// <summary>
        /// The header object.
        /// </summary>
        public const String HeaderObject = "75B22630-668E-11CF-A6D9-00AA0062CE6C";

        /// <summary>
        /// The header object size.
        /// </summary>
        public const ulong HeaderObjectSize = 30;

        /// <summary>
        /// The data object.
        /// </summary>
        public const String DataObject = "75B22636-668E-11CF-A6D9-00AA0062CE6C";

        /// <summary>
        /// The stream bitrate properties object.
        /// </summary>
        public const String StreamBitratePropertiesObject = "7BF875CE-468D-11D1-8D82-006097C9A2B2";

        /// <summary>
        /// The stream bitrate properties object size.
        /// </summary>
        public const ulong StreamBitratePropertiesObjectSize = 26;

        /// <summary>
        /// The file properties object.
        /// </summary>
        public const String FilePropertiesObject = "8CABDCA1-A947-11CF-8EE4-00C00C205365";

        /// <summary>
        /// The file properties object size.
        /// </summary>
        public const ulong FilePropertiesObjectSize = 104;

        /// <summary>
        /// The header extension object.
        /// </summary>
        public const String HeaderExtensionObject = "5FBF03B5-A92E-11CF-8EE3-00C00C205365";

        /// <summary>
        /// The header extension object size.
        /// </summary>
        public const ulong HeaderExtensionObjectSize = 46;

        /// <summary>
        /// The stream properties object.
        /// </summary>
        public const String StreamPropertiesObject = "B7DC0791-A9B7-11CF-8EE6-00C00C205365";

        /// <summary>
        /// The stream properties object size.
        /// </summary>
        public const ulong StreamPropertiesObjectSize = 78;

        /// <summary>
        /// The codec list object.
        /// </summary>
        public const String CodecListObject = "86D15240-311D-11D0-A3A4-00A0C90348F6";

        /// <summary>
        /// The codec list object size.
        /// </summary>
        public const ulong CodecListObjectSize = 44;

        /// <summary>
        /// The content description object.
        /// </summary>
        public const String ContentDescriptionObject = "75B22633-668E-11CF-A6D9-00AA0062CE6C";

        /// <summary>
        /// The content description object size.
        /// </summary>
        public const ulong ContentDescriptionObjectSize = 34;

        /// <summary>
        /// The ASF metadata object sits inside the header extension object, not directly in the
        /// header.
        /// </summary>
        public const string MetadataObject = "C5F8CBEA-5BAF-4877-8467-AA8C44FA4CCA";
        /// <summary>
        /// This covers only the fixed part: a 16-byte GUID, an 8-byte size and a 2-byte record
        /// count, so 16 + 8 + 2 = 26. The description records follow it.
        /// </summary>
        public const ulong MetadataObjectSize = 26;

        /// <summary>
        /// The audio media stream.
        /// </summary>
        public const String AudioMediaStream = "F8699E40-5B4D-11CF-A8FD-00805F5C442B";

        /// <summary>
        /// The video media stream.
        /// </summary>
        public const String VideoMediaStream = "BC19EFC0-5B4D-11CF-A8FD-00805F5C442B";

        /// <summary>
        /// The binary media stream.
        /// </summary>
        public const String BinaryMediaStream = "3AFB65E2-47EF-40F2-AC2C-70A90D71D343";

        public const String AlarmStreamSubtype = "108E09AF-DF50-4D35-A007-87BB9AC32FAD";
        public const String AlarmDefinitionObject = "FFEBD357-005B-4E1D-BA1D-EE4F70D3C3E3";
        public const String AlarmInitialStateObject = "26075665-ECF7-4DA0-8AF8-7369F445D0F0";

        public const string EncryptionHeaderObject = "18890C99-D83E-4352-8CF9-ACB165CA639D";

        public const string CustomVideoStreamInfoHeaderObject = "975647B9-6450-4169-BED3-B38CAA9E93C5";
        /// <summary>
        /// The second version has its own GUID, so the two layouts are told apart by identifier
        /// alone.
        /// </summary>
        public const string CustomVideoStreamInfoV2HeaderObject = "5B235A43-497B-4E6C-9761-79E2348A80C3";
        #endregion

        /// <summary>
        /// The max header size.
        /// </summary>
        public const ulong MaxHeaderSize = 256;

        /// <summary>
        /// This is the length of every data packet. ASF packets within one file are all the same
        /// size, so packet n starts n * 4096 bytes into the packet area; packet 3 starts at byte
        /// 12288.
        /// </summary>
        public const int PACKET_SIZE = 4096;

        /// <summary>
        /// ASF stores dates as 100-nanosecond units counted from this instant. .NET ticks have the
        /// same unit, so a stored value N maps to Epoc.AddTicks(N). The UTC kind keeps the result
        /// from being shifted by the local offset.
        /// </summary>
        public static readonly DateTime Epoc = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
