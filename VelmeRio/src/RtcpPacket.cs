/*
 * Parses and builds RTCP packets in a byte buffer, either owned or supplied by the caller, reading
 * and writing big-endian fields through byte-at-a-time stream helpers. Parse reads the common
 * header and, for sender reports, the timestamps, counters and report blocks, and sets Error
 * instead of throwing. BuildReceiverReport writes a receiver report into Buffer and sets DataSize,
 * reusing NtpTimestamp from a previously parsed sender report. Reset clears every parsed field and
 * is needed between reuses, because Parse appends to ReportBlocks.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VelmeRio
{
    //RTP control protocol packet object - RFC1889
    public class RtcpPacket
    {
        /// <summary>
        /// Bytes per report block, which is six 32-bit words. This matches the 6 words per block
        /// added to the length in BuildReceiverReport.
        /// </summary>
        private const int RCTPReportBlockSize = 24;

        /// <summary>
        /// NTP epoch. NtpTime is offset from it and equals it after Reset.
        /// </summary>
        private readonly DateTime c_ReferenceNtpTime = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public RtcpPacket(int bufferSize)
        {
            Buffer = new byte[bufferSize];
            BufferSize = bufferSize;

            Reset();
        }

        /// <summary>
        /// Keeps the given array as Buffer and treats its whole length as data, ready for Parse.
        /// </summary>
        public RtcpPacket(byte[] buffer)
        {
            Buffer = buffer;
            BufferSize = buffer.Length;

            Reset();
            // Set after Reset, because Reset zeroes DataSize.
            DataSize = buffer.Length;
        }

        public byte[] Buffer { get; private set; }
        public int BufferSize { get; private set; }
        public int DataSize { get; set; }

        //RTP packet fields
        public byte Version { get; private set; }
        public bool Padding { get; private set; }
        public uint ReportCount { get; private set; }
        public RtcpPacketType PacketType { get; private set; }
        public uint Length { get; private set; }
        public uint SyncSrc { get; private set; }

        //SR specific
        public ulong NtpTimestamp { get; private set; }
        public DateTime NtpTime { get; private set; }
        public uint RtpTimestamp { get; private set; }
        public uint PacketCount { get; private set; }
        public uint OctetCount { get; private set; }

        public List<RtcpReportBlock> ReportBlocks { get; private set; }

        //parsing state
        public bool Error { get; private set; }

        public void Reset()
        {
            DataSize = 0;

            //fields
            Version = 0;
            Padding = false;
            ReportCount = 0;
            PacketType = RtcpPacketType.Unknown;
            Length = 0;
            SyncSrc = 0;

            //sr specific
            NtpTimestamp = 0;
            NtpTime = c_ReferenceNtpTime;
            RtpTimestamp = 0;
            PacketCount = 0;
            OctetCount = 0;

            //report blocks
            if (ReportBlocks == null)
            {
                ReportBlocks = new List<RtcpReportBlock>();
            }
            else
            {
                ReportBlocks.Clear();
            }

            //state
            Error = false;
        }

        /// <summary>
        /// Reads from the start of Buffer whatever DataSize is. Past the end, MemoryStream.ReadByte
        /// returns -1 rather than throwing, so a short buffer yields distorted field values rather
        /// than setting Error.
        /// </summary>
        public void Parse()
        {
            try
            {
                using (Stream stream = new MemoryStream(Buffer))
                {
                    //parse packet
                    ParseRtcpHeader(stream);
                    // Only sender reports have their body parsed. For other types only the header
                    // fields and SyncSrc are filled.
                    if (PacketType == RtcpPacketType.SenderReport)
                        ParseSenderReport(stream);
                }
            }
            catch (Exception)
            {
                Error = true;
            }
        }

        /// <summary>
        /// Writes a header word and the SSRC, then one six-word block per entry. Example: two
        /// blocks give DataSize 8 + 2 × 24 = 56 bytes and a length field of 1 + 2 × 6 = 13, which
        /// is 14 words minus one. The MemoryStream over Buffer cannot grow, so a buffer smaller
        /// than DataSize makes a write throw NotSupportedException.
        /// </summary>
        public void BuildReceiverReport(byte version, List<RtcpReportBlock> reportBlocks, uint ssrc)
        {
            using (Stream stream = new MemoryStream(Buffer))
            {
                var totalReportBlocks = reportBlocks.Count;
                DataSize = 8 + totalReportBlocks * RCTPReportBlockSize;

                var length = (uint) (1 + totalReportBlocks * 6);

                // Version goes in the top two bits, block count from bit 24, packet type from bit
                // 16, and length in the low 16 bits. Example: version 2 with one block gives 0x81
                // as the top byte and 7 as the length.
                var header = (uint)((version & 3) << 30 | (totalReportBlocks << 24) |
                                     (((int) RtcpPacketType.ReceiverReport) << 16) | length);

                WriteUInt32(stream, header);
                WriteUInt32(stream, ssrc);

                //add report blocks
                uint ntpMsw = (uint) ((NtpTimestamp >> 16) & 0xFFFFFFFF);
                for (var c = 0; c < totalReportBlocks; c++)
                {
                    var reportBlock = reportBlocks[c];
                    WriteUInt32(stream, reportBlock.Ssrc);
                    // Loss fields, jitter and delay are written as 0, so only the SSRC, Seq and
                    // this NTP field carry values.
                    WriteUInt32(stream, 0); //counters
                    WriteUInt32(stream, reportBlock.Seq);
                    WriteUInt32(stream, 0);
                    WriteUInt32(stream, ntpMsw); //last ntp msw
                    WriteUInt32(stream, 0); //last sr to rr delay
                }
            }
        }

        /// <summary>
        /// Example: a first word of 0x80C80006 decodes to version 2, no padding, count 0, type byte
        /// 0xC8 and length 6.
        /// </summary>
        private void ParseRtcpHeader(Stream stream)
        {
            var header = ReadUInt32(stream);

            Version = (byte) ((header >> 30) & 0x3);
            Padding = Convert.ToBoolean((header >> 29) & 0x1);
            ReportCount = (header >> 24) & 0x1F;
            PacketType = (RtcpPacketType) ((header >> 16) & 0xFF);
            Length = header & 0xFFFF;
            SyncSrc = ReadUInt32(stream);
        }

        /// <summary>
        /// NtpTime divides the 64-bit value by uint.MaxValue, treating it as seconds in 32.32 fixed
        /// point. For example, 0x0000000100000000 gives just over 1 second past the epoch.
        /// ReportCount from the header decides how many 24-byte blocks are read.
        /// </summary>
        private void ParseSenderReport(Stream stream)
        {
            NtpTimestamp = ReadUInt64(stream);
            RtpTimestamp = ReadUInt32(stream);
            PacketCount = ReadUInt32(stream);
            OctetCount = ReadUInt32(stream);

            var ntpElapsedSeconds = NtpTimestamp / (double) uint.MaxValue;
            NtpTime = c_ReferenceNtpTime.AddSeconds(ntpElapsedSeconds);

            for (var c = 0UL; c < ReportCount; c++)
            {
                var reportBlock = new RtcpReportBlock();

                reportBlock.Ssrc = ReadUInt32(stream);
                var lossWord = ReadUInt32(stream);
                // The top byte of the word becomes FractionLost and the low 24 bits become
                // PacketsLost, stored as raw unsigned bits.
                reportBlock.FractionLost = lossWord >> 24;
                reportBlock.PacketsLost = lossWord & 0xffffff;
                reportBlock.Seq = ReadUInt32(stream);
                reportBlock.Jitter = ReadUInt32(stream);
                reportBlock.LastSR = ReadUInt32(stream);
                reportBlock.DelaySinceLastSR = ReadUInt32(stream);

                ReportBlocks.Add(reportBlock);
            }
        }

        /// <summary>
        /// Each reader assembles bytes most significant first by shifting and adding, with no check
        /// for the -1 ReadByte returns at end of stream.
        /// </summary>
        private int ReadInt16(Stream stream)
        {
            return (stream.ReadByte() << 8) + stream.ReadByte();
        }

        private uint ReadUInt16(Stream stream)
        {
            return (uint) ((stream.ReadByte() << 8) + stream.ReadByte());
        }

        private int ReadInt32(Stream stream)
        {
            return (stream.ReadByte() << 24) + (stream.ReadByte() << 16) + (stream.ReadByte() << 8) + stream.ReadByte();
        }

        private uint ReadUInt32(Stream stream)
        {
            return (uint) (stream.ReadByte() << 24) + (uint) (stream.ReadByte() << 16) + (uint) (stream.ReadByte() << 8) +
                   (uint) stream.ReadByte();
        }

        private long ReadInt64(Stream stream)
        {
            return ((long) stream.ReadByte() << 56) + ((long) stream.ReadByte() << 48) +
                   ((long) stream.ReadByte() << 40) +
                   ((long) stream.ReadByte() << 32) + ((long) stream.ReadByte() << 24) + ((long) stream.ReadByte() << 16) +
                   ((long) stream.ReadByte() << 8) + stream.ReadByte();
        }

        private ulong ReadUInt64(Stream stream)
        {
            return ((ulong) stream.ReadByte() << 56) + ((ulong) stream.ReadByte() << 48) +
                   ((ulong) stream.ReadByte() << 40) +
                   ((ulong) stream.ReadByte() << 32) + ((ulong) stream.ReadByte() << 24) + ((ulong) stream.ReadByte() << 16) +
                   ((ulong) stream.ReadByte() << 8) + (ulong) stream.ReadByte();
        }

        /// <summary>
        /// Each writer emits the most significant byte first by shifting and masking to 8 bits.
        /// </summary>
        private void WriteInt16(Stream stream, int val)
        {
            stream.WriteByte((byte) ((val >> 8) & 0xff));
            stream.WriteByte((byte) (val & 0xff));
        }

        private void WriteUInt16(Stream stream, uint val)
        {
            stream.WriteByte((byte) ((val >> 8) & 0xff));
            stream.WriteByte((byte) (val & 0xff));
        }

        private void WriteInt32(Stream stream, int val)
        {
            stream.WriteByte((byte) ((val >> 24) & 0xff));
            stream.WriteByte((byte) ((val >> 16) & 0xff));
            stream.WriteByte((byte) ((val >> 8) & 0xff));
            stream.WriteByte((byte) (val & 0xff));
        }

        private void WriteUInt32(Stream stream, uint val)
        {
            stream.WriteByte((byte) ((val >> 24) & 0xff));
            stream.WriteByte((byte) ((val >> 16) & 0xff));
            stream.WriteByte((byte) ((val >> 8) & 0xff));
            stream.WriteByte((byte) (val & 0xff));
        }

        private void WriteInt64(Stream stream, long val)
        {
            stream.WriteByte((byte) (val >> 56 & 0xff));
            stream.WriteByte((byte) (val >> 48 & 0xff));
            stream.WriteByte((byte) (val >> 40 & 0xff));
            stream.WriteByte((byte) (val >> 32 & 0xff));
            stream.WriteByte((byte) (val >> 24 & 0xff));
            stream.WriteByte((byte) (val >> 16 & 0xff));
            stream.WriteByte((byte) (val >> 8 & 0xff));
            stream.WriteByte((byte) (val & 0xff));
        }

        private void WriteUInt64(Stream stream, ulong val)
        {
            stream.WriteByte((byte) (val >> 56 & 0xff));
            stream.WriteByte((byte) (val >> 48 & 0xff));
            stream.WriteByte((byte) (val >> 40 & 0xff));
            stream.WriteByte((byte) (val >> 32 & 0xff));
            stream.WriteByte((byte) (val >> 24 & 0xff));
            stream.WriteByte((byte) (val >> 16 & 0xff));
            stream.WriteByte((byte) (val >> 8 & 0xff));
            stream.WriteByte((byte) (val & 0xff));
        }

        public override string ToString()
        {
            return string.Format("RtcpPacket - {0}", PacketType.ToString());
        }
    }

    /// <summary>
    /// One report block as read from a sender report or written into a receiver report.
    /// FractionLost and PacketsLost hold the two parts of the shared loss word.
    /// </summary>
    public class RtcpReportBlock
    {
        public uint Ssrc { get; set; }
        public uint FractionLost { get; set; }
        public uint PacketsLost { get; set; }
        public uint Seq { get; set; }
        public uint Jitter { get; set; }
        public uint LastSR { get; set; }
        public uint DelaySinceLastSR { get; set; }
    }
}
