using System;
using System.IO;

namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Type-specific data of an audio stream: the WAVEFORMATEX structure.
    /// </summary>
    public class AsfAudioSpecificData
    {
        /// <summary>
        /// The format tag (codec id) of the stream; WAVE format tags where the format has one.
        /// </summary>
        public enum CodecId : uint
        {
            INVALID = 0x0000,
            L16 = 0x0001,
            G711_ALaw = 0x0006,
            G711_ULaw = 0x0007,
            AAC = 0x00FF,
            WMV_STANDARD = 0x0161,
            WMV_PROFESSIONAL = 0x0162,
            WMV_PROFESSIONAL_LOSSLESS = 0x0163,
            Mp4aLatm = 0x1602,
            /// <summary>
            /// 16-bit big-endian PCM (the "twos" sample format), tagged "tw".
            /// </summary>
            TWOS = 0x7774,
            // Names other parts use.
            WMV_STANDARD_MULTICHANNEL = 0x0164,
            Invalid = INVALID,
        }

        internal AsfAudioSpecificData(BinaryReader reader, int length)
        {
            long end = reader.BaseStream.Position + length;
            Codec = (CodecId)reader.ReadUInt16();
            Channels = reader.ReadUInt16();
            SamplesPerSecond = reader.ReadUInt32();
            AverageBytesPerSecond = reader.ReadUInt32();
            BlockAlign = reader.ReadUInt16();
            BitsPerSample = reader.ReadUInt16();
            ushort extraSize = length >= 18 ? reader.ReadUInt16() : (ushort)0;
            int available = (int)Math.Max(0, end - reader.BaseStream.Position);
            CodecSpecificData = reader.ReadBytes(Math.Min(extraSize, available));
        }

        public CodecId Codec { get; private set; }

        public ushort Channels { get; private set; }

        public uint SamplesPerSecond { get; private set; }

        public uint AverageBytesPerSecond { get; private set; }

        public ushort BlockAlign { get; private set; }

        public ushort BitsPerSample { get; private set; }

        public byte[] CodecSpecificData { get; private set; }
    }
}
