/*
 * Parses the binary packet that follows an image response: the caller fills Buffer from byte 0,
 * advances DataSize, and calls ParseHeaders. ParseHeaders sets DataType, MediaType,
 * ExpectedDataSize and Error from the fixed header. The caller then reads until ExpectedDataSize
 * and calls ParseData, which appends one payload covering everything after the header. Payloads
 * and Error accumulate until Reset, so one buffer can be reused across packets only if Reset is
 * called between them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VelmeRio
{
    /// <summary>
    /// Parses one binary video packet: a 2-byte data id, then a block or stream header, then the
    /// payload. All numbers are big-endian.
    /// </summary>
    public class MilestoneGenericByteDataPacket
    {
        #region Static data members

        /// <summary>
        /// 2-byte id, 2-byte checksum, 4-byte counter, 4-byte size, two 8-byte tick values and four
        /// 2-byte fields: 2+2+4+4+16+8 = 36, which matches the stream position after
        /// ParseVideoBlocksHeader.
        /// </summary>
        private const int c_VideoBlockHeaderSize = 36;
        /// <summary>
        /// 2-byte id, 4-byte size, three 2-byte fields, two 8-byte tick values and 4 bytes of
        /// padding: 2+4+6+16+4 = 32.
        /// </summary>
        private const int c_VideoStreamHeaderSize = 32;

        #endregion Static data members

        public MilestoneGenericByteDataPacket(int bufferSize)
        {
            // The buffer size is the hard limit for a packet, because both header parsers reject a
            // declared size that would not fit.
            Buffer = new byte[bufferSize];
            BufferSize = bufferSize;
            Payloads = new List<RtpPayload>();
            // Payloads must be assigned first, because Reset calls Payloads.Clear.
            Reset();
        }

        /// <summary>
        /// Wraps an existing buffer and treats all of it as received data.
        /// </summary>
        public MilestoneGenericByteDataPacket(byte[] buffer)
        {
            // Only the array reference is kept, so later writes to the caller's array show up in
            // this packet.
            Buffer = buffer;
            BufferSize = buffer.Length;
            Payloads = new List<RtpPayload>();
            Reset();
            // Set after Reset, which zeroes DataSize.
            DataSize = buffer.Length;
        }

        #region Properties

        public byte[] Buffer { get; private set; }

        public int BufferSize { get; private set; }

        /// <summary>
        /// Public setter so the reader can advance it by the byte count of each read into Buffer.
        /// </summary>
        public int DataSize { get; set; }

        /// <summary>
        /// Stays 0 until a header parses with an acceptable size, including when Error is set.
        /// </summary>
        public int ExpectedDataSize { get; private set; }

        public GenericByteDataType DataType { get; private set; } = GenericByteDataType.Unknown;

        public RtpMediaType MediaType { get; private set; } = RtpMediaType.Unknown;

        public List<RtpPayload> Payloads { get; private set; }

        public bool Sync { get; private set; }

        public uint SequenceNumber { get; private set; }

        public ulong TimestampSync { get; private set; }

        public ulong TimestampPict { get; private set; }

        /// <summary>
        /// Sticky: nothing but Reset sets it back to false.
        /// </summary>
        public bool Error { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Errors from a short or malformed header are not thrown; they set Error and clear
        /// Payloads.
        /// </summary>
        public void ParseHeaders()
        {
            try
            {
                // The stream spans all of Buffer and starts at position 0, so the header is always
                // read from the start of the buffer regardless of DataSize.
                using (Stream stream = new MemoryStream(Buffer))
                {
                    ParseGenericByteDataHeader(stream);
                    // Audio, metadata, reserved and unknown ids reach the default branch, so only
                    // the two video kinds parse without error.
                    switch (DataType)
                    {
                        case GenericByteDataType.VideoBlocks:
                            ParseVideoBlocksHeader(stream);
                            break;
                        case GenericByteDataType.VideoStream:
                            ParseVideoStreamHeader(stream);
                            break;
                        default:
                            Error = true;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                Error = true;
            }

            if (Error)
            {
                // An errored packet exposes no payloads from earlier ParseData calls either, since
                // Clear removes everything.
                Payloads.Clear();
            }
        }

        /// <summary>
        /// The payload is everything after the fixed header, up to DataSize.
        /// </summary>
        public void ParseData()
        {
            // Depends on DataType from ParseHeaders; without it DataType is Unknown and only Error
            // is set.
            switch (DataType)
            {
                case GenericByteDataType.VideoBlocks:
                    // A payload is added even if ParseHeaders set Error, as long as DataType is a
                    // video kind. Example: DataSize 1036 gives offset 36 and length 1000.
                    Payloads.Add(new RtpPayload(Buffer, c_VideoBlockHeaderSize, DataSize - c_VideoBlockHeaderSize));
                    break;
                case GenericByteDataType.VideoStream:
                    // Example: DataSize 532 gives offset 32 and length 500.
                    Payloads.Add(new RtpPayload(Buffer, c_VideoStreamHeaderSize, DataSize - c_VideoStreamHeaderSize));
                    break;
                default:
                    Error = true;
                    break;
            }
        }

        #endregion Public methods

        #region Public methods

        /// <summary>
        /// Buffer contents and BufferSize are left as they are; only the parse state and counters
        /// return to their initial values.
        /// </summary>
        public void Reset()
        {
            DataSize = 0;
            ExpectedDataSize = 0;
            Payloads.Clear();
            DataType = GenericByteDataType.Unknown;
            MediaType = RtpMediaType.Unknown;
            Sync = false;
            SequenceNumber = 0;
            TimestampSync = 0;
            TimestampPict = 0;
            Error = false;
        }

        #endregion Public methods

        #region Helper methods

        /// <summary>
        /// Only certain ids give a known media type; others still count as video blocks with an
        /// unknown type.
        /// </summary>
        private void ParseGenericByteDataHeader(Stream stream)
        {
            // Big-endian from the first two bytes, e.g. 00 0A gives 10, which selects H264 video
            // blocks.
            uint dataID = ReadUInt16(stream);
            switch (dataID)
            {
                case 0x0001:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.JPEG;
                    break;
                case 0x0002:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0003:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0004:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0005:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0006:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0007:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0008:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x0009:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x000A:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.H264;
                    break;
                case 0x000B:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x000C:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x000D:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                case 0x000E:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.H265;
                    break;
                case 0x000F:
                    DataType = GenericByteDataType.VideoBlocks;
                    MediaType = RtpMediaType.Unknown;
                    break;
                // For stream packets the media type is chosen later, from the StreamSourceId
                // field, so MediaType is left as it is here.
                case 0x0010:
                    DataType = GenericByteDataType.VideoStream;
                    break;
                // Sets DataType only; ParseHeaders later flags these as errors because it has no
                // parser for them.
                case 0x0020:
                    DataType = GenericByteDataType.AudioStream;
                    break;
                case 0x0030:
                    DataType = GenericByteDataType.MetadataStream;
                    break;
                case 0xFEF0:
                    DataType = GenericByteDataType.MetadataStream;
                    break;
                // Also reached by 0xFF00 to 0xFFFF, which the check below then reclassifies as
                // Reserved.
                default:
                    DataType = GenericByteDataType.Unknown;
                    Error = true;
                    break;
            }

            // Ids from 0xFF00 are marked reserved and in error.
            if (dataID >= 0xFF00 && dataID <= 0xFFFF)
            {
                DataType = GenericByteDataType.Reserved;
                Error = true;
            }
        }

        /// <summary>
        /// Reads all 34 bytes after the id, but only the size is used. Sync, SequenceNumber and
        /// both timestamps keep their reset values for block packets.
        /// </summary>
        private void ParseVideoBlocksHeader(Stream stream)
        {
            // HeaderChecksum
            var headerChecksum = ReadUInt16(stream);

            // Counter
            var counter = ReadUInt32(stream);

            // DataSize
            var dataSize = ReadUInt32(stream);

            // TicksSync
            var ticksSync = ReadUInt64(stream);

            // TicksDate
            var ticksDate = ReadUInt64(stream);

            // FrameWidth
            var frameWidth = ReadUInt16(stream);

            // FrameHeight
            var frameHeight = ReadUInt16(stream);

            // StreamSourceId
            var streamSourceId = ReadUInt16(stream);

            // StreamFrameFlags
            var streamFrameFlags = ReadUInt16(stream);

            // The size is checked against the space left after the header, so the body always fits
            // in Buffer. E.g. a 4 MiB buffer with a 36-byte header allows up to 4194268 bytes.
            if (dataSize <= (ulong)(BufferSize - stream.Position))
            {
                // For block packets ExpectedDataSize counts the header too: header end plus body
                // length.
                ExpectedDataSize = (int)stream.Position + (int)dataSize;
            }
            else
            {
                // ExpectedDataSize stays 0, so a reader looping until ExpectedDataSize reads no
                // body.
                Error = true;
            }
        }

        private void ParseVideoStreamHeader(Stream stream)
        {
            // DataSize
            var dataSize = ReadUInt32(stream);
            // StreamSourceId
            var streamSourceId = ReadUInt16(stream);
            // Counter
            var counter = ReadUInt16(stream);
            // StreamFrameFlags
            var frameFlags = ReadUInt16(stream);
            // TicksSync
            var ticksSync = ReadUInt64(stream);
            // TicksDate
            var ticksDate = ReadUInt64(stream);
            // UnusedPadding
            var unusedPadding = ReadUInt32(stream);

            // For stream packets dataSize is used as the whole packet size, header included.
            if (dataSize <= (uint)BufferSize)
            {
                // Example: a declared size of 532 in a 4 MiB buffer gives ExpectedDataSize 532, of
                // which 500 bytes are payload after the 32-byte header.
                ExpectedDataSize = (int)dataSize;
            }
            else
            {
                // Parsing continues after this, so MediaType, Sync and the timestamps are still
                // filled in for an oversized packet.
                Error = true;
            }

            // The same three values that select JPEG, H264 and H265 in the block id table.
            switch (streamSourceId)
            {
                case 0x0001:
                    MediaType = RtpMediaType.JPEG;
                    break;
                case 0x000A:
                    MediaType = RtpMediaType.H264;
                    break;
                case 0x000E:
                    MediaType = RtpMediaType.H265;
                    break;
                default:
                    MediaType = RtpMediaType.Unknown;
                    break;
            }

            // The lowest flag bit marks a sync frame.
            Sync = (frameFlags % 2) != 0;
            // The 16-bit counter widened to uint, so it ranges from 0 to 65535.
            SequenceNumber = counter;
            TimestampSync = ticksSync;
            TimestampPict = ticksDate;
        }

        /// <summary>
        /// A ReadByte past the end returns -1 and yields a wrong value rather than an error; the
        /// fixed buffer size makes reads within it always succeed.
        /// </summary>
        private int ReadInt16(Stream stream)
        {
            int value = stream.ReadByte() << 8;
            value += stream.ReadByte();
            return value;
        }

        private uint ReadUInt16(Stream stream)
        {
            // Example: bytes 12 34 give 0x1234, which is 4660.
            uint value = (uint)stream.ReadByte() << 8;
            value += (uint)stream.ReadByte();
            return value;
        }

        private int ReadInt32(Stream stream)
        {
            // Shifts are done in int, so a first byte of 0x80 or more yields a negative result.
            int value = stream.ReadByte() << 24;
            value += stream.ReadByte() << 16;
            value += stream.ReadByte() << 8;
            value += stream.ReadByte();
            return value;
        }

        private uint ReadUInt32(Stream stream)
        {
            // Example: bytes 00 00 02 14 give 532.
            uint value = (uint)stream.ReadByte() << 24;
            value += (uint)stream.ReadByte() << 16;
            value += (uint)stream.ReadByte() << 8;
            value += (uint)stream.ReadByte();
            return value;
        }

        private long ReadInt64(Stream stream)
        {
            // Each byte is widened to long before shifting, so the high bytes are not lost to a
            // 32-bit shift.
            long value = (long)stream.ReadByte() << 56;
            value += (long)stream.ReadByte() << 48;
            value += (long)stream.ReadByte() << 40;
            value += (long)stream.ReadByte() << 32;
            value += (long)stream.ReadByte() << 24;
            value += (long)stream.ReadByte() << 16;
            value += (long)stream.ReadByte() << 8;
            value += (long)stream.ReadByte();
            return value;
        }

        /// <summary>
        /// Reinterprets the signed bits, so high values keep the same bits.
        /// </summary>
        private ulong ReadUInt64(Stream stream)
        {
            var value = ReadInt64(stream);
            return (ulong)value;
        }

        #endregion Helper methods

        /// <summary>
        /// For block packets SequenceNumber stays 0, so every such packet prints "Seq 0".
        /// </summary>
        public override string ToString()
        {
            return $"MilestoneGenericByteDataPacket - Seq {SequenceNumber}";
        }
    }
}
