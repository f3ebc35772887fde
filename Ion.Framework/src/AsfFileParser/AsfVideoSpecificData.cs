using System;
using System.IO;
using System.Text;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Type-specific data of a video stream: the encoded image size and the BITMAPINFOHEADER with
    /// the compression four-character code.
    /// </summary>
    public class AsfVideoSpecificData
    {
        /// <summary>
        /// Video compression, from the four-character code ("h264" AVC, "h265" HEVC).
        /// </summary>
        public enum CodecType
        {
            UNKNOWN,
            AVC,
            HEVC,
            // Other spellings of the members above, used by other parts (same values).
            H264 = AVC,
            H265 = HEVC,
        }

        internal AsfVideoSpecificData(BinaryReader reader, int length)
        {
            long end = reader.BaseStream.Position + length;
            Width = reader.ReadUInt32();
            Height = reader.ReadUInt32();
            reader.ReadByte();                      // reserved flags
            ushort formatDataSize = reader.ReadUInt16();
            long formatEnd = reader.BaseStream.Position + formatDataSize;
            uint headerSize = reader.ReadUInt32();
            reader.ReadInt32();                     // image width
            reader.ReadInt32();                     // image height
            reader.ReadUInt16();                    // planes
            BitCount = reader.ReadUInt16();
            byte[] fourCC = reader.ReadBytes(4);
            FourCC = Encoding.ASCII.GetString(fourCC);
            ImageSize = reader.ReadUInt32();
            reader.ReadBytes(16);                   // pixels per meter, colors used and important

            int codecDataLength = (int)Math.Max(0, Math.Min(formatEnd, end) - reader.BaseStream.Position);
            CodecSpecificData = reader.ReadBytes(codecDataLength);

            if (string.Compare(FourCC, "h264", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(FourCC, "avc1", StringComparison.OrdinalIgnoreCase) == 0)
            {
                Codec = CodecType.AVC;
            }
            else if (string.Compare(FourCC, "h265", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(FourCC, "hevc", StringComparison.OrdinalIgnoreCase) == 0)
            {
                Codec = CodecType.HEVC;
            }
            else
            {
                Codec = CodecType.UNKNOWN;
            }
        }

        public uint Width { get; private set; }

        public uint Height { get; private set; }

        public ushort BitCount { get; private set; }

        public string FourCC { get; private set; }

        public uint ImageSize { get; private set; }

        public CodecType Codec { get; private set; }

        /// <summary>
        /// Codec data following the BITMAPINFOHEADER (parameter sets).
        /// </summary>
        public byte[] CodecSpecificData { get; private set; }
    }
}
