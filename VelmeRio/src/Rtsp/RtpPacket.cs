/*
 * Holds one RTP packet in a byte buffer and turns its payload into ordered byte pieces ready to be
 * appended to a frame. Parse reads the fixed header, skips the CSRCs, the extension and the
 * padding, and then hands the payload bounds to a per-codec depacketiser. That depacketiser adds
 * start codes, rebuilds the NAL headers of fragments or builds JPEG headers. Most pieces point
 * into Buffer instead of copying it, so Buffer must not be refilled until the pieces are used;
 * parameter sets are copied out. Parse clears the previous pieces, so one instance can be reused
 * packet after packet.
 */
using System;
using System.Collections.Generic;

namespace VelmeRio
{
    /// <summary>
    /// A slice of a byte array that belongs to a frame.
    /// </summary>
    public class RtpPayload
    {
        /// <summary>
        /// Keeps a reference to the array, not a copy, so its bytes must stay unchanged until the
        /// piece is used.
        /// </summary>
        public RtpPayload(byte[] data, int offset, int length)
        {
            Data = data;
            Offset = offset;
            Length = length;
        }

        public byte[] Data { get; private set; }
        public int Offset { get; private set; }
        public int Length { get; private set; }
    }

    /// <summary>
    /// One RTP packet (RFC 3550) and its depacketised content: the Annex-B byte stream pieces of
    /// H.264 (RFC 6184) and H.265 (RFC 7798) payloads, or the JPEG pieces of RTP/JPEG (RFC 2435)
    /// with the JPEG headers rebuilt on a frame's first fragment. <see cref="Payloads"/> are
    /// appended in order to build a frame; the packet with <see cref="Marker"/> ends it.
    /// </summary>
    public class RtpPacket
    {
        #region Constants

        /// <summary>
        /// Fixed RTP header: flags, marker and payload type, 16-bit sequence number, 32-bit
        /// timestamp and SSRC.
        /// </summary>
        private const int RTP_HEADER_SIZE = 12;
        /// <summary>
        /// Static RTP payload type for JPEG; it is consulted only when Parse is given Unknown.
        /// </summary>
        private const int RTP_JPEG_PAYLOAD_TYPE = 26;

        /// <summary>
        /// Annex-B start code placed in front of every NAL unit emitted.
        /// </summary>
        private static readonly byte[] s_StartCode = { 0x00, 0x00, 0x00, 0x01 };
        /// <summary>
        /// JPEG end-of-image marker, added to a frame's last fragment when that fragment lacks one.
        /// </summary>
        private static readonly byte[] s_JpegEndOfImage = { 0xFF, 0xD9 };

        #endregion

        /// <summary>
        /// Empty buffer for a caller to fill; DataSize stays 0 until it is set to the received byte
        /// count, and Parse rejects fewer than 12 bytes.
        /// </summary>
        public RtpPacket(int bufferSize)
        {
            Buffer = new byte[bufferSize];
            BufferSize = bufferSize;
            Reset();
        }

        /// <summary>
        /// A packet over a received datagram; the whole array is the packet.
        /// </summary>
        public RtpPacket(byte[] buffer)
        {
            Buffer = buffer;
            BufferSize = buffer.Length;
            Reset();
            // Set after Reset, because Reset sets it to zero.
            DataSize = buffer.Length;
        }

        #region Properties

        public byte[] Buffer { get; private set; }
        public int BufferSize { get; private set; }
        public int DataSize { get; set; }

        /// <summary>
        /// True when the packet is not valid RTP or its payload cannot be depacketised.
        /// </summary>
        public bool Error { get; private set; }

        public int Version { get; private set; }
        public bool Marker { get; private set; }
        public int PayloadType { get; private set; }
        public ushort SequenceNumber { get; private set; }
        public uint Timestamp { get; private set; }
        public uint Ssrc { get; private set; }

        public RtpMediaType MediaType { get; private set; }

        public List<RtpPayload> Payloads { get; } = new List<RtpPayload>();

        /// <summary>
        /// Parameter sets carried by this packet, as NAL units without start codes; null when
        /// it carries none.
        /// </summary>
        public byte[] VPSPayload { get; private set; }
        public byte[] SPSPayload { get; private set; }
        public byte[] PPSPayload { get; private set; }

        #endregion

        public void Reset()
        {
            DataSize = 0;
            Error = false;
            Version = 0;
            Marker = false;
            PayloadType = 0;
            SequenceNumber = 0;
            Timestamp = 0;
            Ssrc = 0;
            MediaType = RtpMediaType.Unknown;
            Payloads.Clear();
            VPSPayload = null;
            SPSPayload = null;
            PPSPayload = null;
        }

        /// <summary>
        /// Reads the RTP header and depacketises the payload as <paramref name="mediaType"/>; an
        /// Unknown type is taken from the payload type (26 is JPEG), else the payload is kept as
        /// it is.
        /// </summary>
        public void Parse(RtpMediaType mediaType)
        {
            Payloads.Clear();
            VPSPayload = null;
            SPSPayload = null;
            PPSPayload = null;
            // Error is cleared only by a depacketiser that succeeds, so every early return leaves
            // the packet marked as failed.
            Error = true;

            if (DataSize < RTP_HEADER_SIZE)
            {
                return;
            }

            byte first = Buffer[0];
            // Top two bits of the first byte; only RTP version 2 is accepted.
            Version = first >> 6;
            if (Version != 2)
            {
                return;
            }
            // The remaining first-byte bits are P (0x20), X (0x10) and the 4-bit CSRC count.
            bool padding = (first & 0x20) != 0;
            bool extension = (first & 0x10) != 0;
            int csrcCount = first & 0x0F;
            Marker = (Buffer[1] & 0x80) != 0;
            PayloadType = Buffer[1] & 0x7F;
            SequenceNumber = (ushort)((Buffer[2] << 8) | Buffer[3]);
            Timestamp = ReadUInt32(4);
            Ssrc = ReadUInt32(8);

            // The payload starts after the 12-byte header and 4 bytes per CSRC, so 2 CSRCs put it
            // at byte 20.
            int offset = RTP_HEADER_SIZE + 4 * csrcCount;
            int end = DataSize;
            if (padding)
            {
                // With padding, the last byte gives the number of padding bytes, itself included,
                // to cut from the end.
                end -= Buffer[DataSize - 1];
            }
            if (extension)
            {
                if (offset + 4 > end)
                {
                    return;
                }
                // Extension header: a 16-bit profile, then a 16-bit length in 32-bit words; a
                // length of 2 skips 4 + 8 = 12 bytes.
                offset += 4 + 4 * ((Buffer[offset + 2] << 8) | Buffer[offset + 3]);
            }
            // A CSRC list or extension that runs past the payload end makes the packet invalid.
            if (offset > end)
            {
                return;
            }

            if (mediaType == RtpMediaType.Unknown && PayloadType == RTP_JPEG_PAYLOAD_TYPE)
            {
                mediaType = RtpMediaType.JPEG;
            }
            MediaType = mediaType;

            switch (mediaType)
            {
                case RtpMediaType.H264:
                    Error = !ParseH264(offset, end);
                    break;
                case RtpMediaType.H265:
                    Error = !ParseH265(offset, end);
                    break;
                case RtpMediaType.JPEG:
                    Error = !ParseJpeg(offset, end);
                    break;
                default:
                    // For any other media type the whole payload passes through as one piece.
                    Payloads.Add(new RtpPayload(Buffer, offset, end - offset));
                    Error = false;
                    break;
            }
        }

        #region H.264

        private bool ParseH264(int offset, int end)
        {
            if (offset >= end)
            {
                return false;
            }
            // Low five bits of the NAL header; types 1 to 23 are single NAL units, passed on as
            // they are.
            int nalType = Buffer[offset] & 0x1F;
            if (nalType >= 1 && nalType <= 23)
            {
                AddH264Nal(offset, end - offset);
                return true;
            }
            switch (nalType)
            {
                case 24:
                    // STAP-A: 16-bit size, NAL unit, repeated.
                    return ParseAggregation(offset + 1, end, false);
                case 28:
                    // FU-A: indicator, header (S, E, R, type), fragment.
                    if (offset + 2 > end)
                    {
                        return false;
                    }
                    byte fuHeader = Buffer[offset + 1];
                    // On the start fragment (S bit) the NAL header is rebuilt from the indicator's
                    // F and NRI bits and the FU header's type: indicator 0x7C with FU header 0x85
                    // gives 0x65. Later fragments add only their data, and the E bit is not read.
                    if ((fuHeader & 0x80) != 0)
                    {
                        Payloads.Add(new RtpPayload(s_StartCode, 0, s_StartCode.Length));
                        byte[] nalHeader = { (byte)((Buffer[offset] & 0xE0) | (fuHeader & 0x1F)) };
                        Payloads.Add(new RtpPayload(nalHeader, 0, 1));
                    }
                    Payloads.Add(new RtpPayload(Buffer, offset + 2, end - offset - 2));
                    return true;
                default:
                    return false;
            }
        }

        private void AddH264Nal(int offset, int length)
        {
            // SPS (7) and PPS (8) are copied out so that they outlive Buffer; the NAL unit still
            // goes into the stream as well.
            switch (Buffer[offset] & 0x1F)
            {
                case 7:
                    SPSPayload = Copy(offset, length);
                    break;
                case 8:
                    PPSPayload = Copy(offset, length);
                    break;
            }
            Payloads.Add(new RtpPayload(s_StartCode, 0, s_StartCode.Length));
            Payloads.Add(new RtpPayload(Buffer, offset, length));
        }

        #endregion

        #region H.265

        private bool ParseH265(int offset, int end)
        {
            if (offset + 2 > end)
            {
                return false;
            }
            // The H.265 NAL type is bits 1 to 6 of the first header byte; types below 48 are
            // single NAL units.
            int nalType = (Buffer[offset] >> 1) & 0x3F;
            if (nalType < 48)
            {
                AddH265Nal(offset, end - offset);
                return true;
            }
            switch (nalType)
            {
                case 48:
                    // Aggregation packet: 2-byte header, then 16-bit size and NAL unit, repeated.
                    return ParseAggregation(offset + 2, end, true);
                case 49:
                    // Fragmentation unit: 2-byte header, FU header (S, E, type), fragment.
                    if (offset + 3 > end)
                    {
                        return false;
                    }
                    byte fuHeader = Buffer[offset + 2];
                    // On the start fragment the 2-byte NAL header is rebuilt: F and the top
                    // LayerId bit (0x81) come from the payload header, the type comes from the FU
                    // header shifted into place, and the second byte is copied. Header 0x62 0x01
                    // with FU header 0x93 gives 0x26 0x01.
                    if ((fuHeader & 0x80) != 0)
                    {
                        Payloads.Add(new RtpPayload(s_StartCode, 0, s_StartCode.Length));
                        byte[] nalHeader = { (byte)((Buffer[offset] & 0x81) | ((fuHeader & 0x3F) << 1)), Buffer[offset + 1] };
                        Payloads.Add(new RtpPayload(nalHeader, 0, 2));
                    }
                    Payloads.Add(new RtpPayload(Buffer, offset + 3, end - offset - 3));
                    return true;
                default:
                    return false;
            }
        }

        private void AddH265Nal(int offset, int length)
        {
            // VPS (32), SPS (33) and PPS (34) are copied out of Buffer.
            switch ((Buffer[offset] >> 1) & 0x3F)
            {
                case 32:
                    VPSPayload = Copy(offset, length);
                    break;
                case 33:
                    SPSPayload = Copy(offset, length);
                    break;
                case 34:
                    PPSPayload = Copy(offset, length);
                    break;
            }
            Payloads.Add(new RtpPayload(s_StartCode, 0, s_StartCode.Length));
            Payloads.Add(new RtpPayload(Buffer, offset, length));
        }

        #endregion

        private bool ParseAggregation(int offset, int end, bool h265)
        {
            // Reads size-prefixed NAL units until fewer than 2 bytes remain; a zero size or a unit
            // running past the end returns false, and units already added stay in Payloads.
            while (offset + 2 <= end)
            {
                int size = (Buffer[offset] << 8) | Buffer[offset + 1];
                offset += 2;
                if (size == 0 || offset + size > end)
                {
                    return false;
                }
                if (h265)
                {
                    AddH265Nal(offset, size);
                }
                else
                {
                    AddH264Nal(offset, size);
                }
                offset += size;
            }
            return true;
        }

        #region JPEG

        private bool ParseJpeg(int offset, int end)
        {
            // Main JPEG header: type-specific, 24-bit fragment offset, type, Q, width/8, height/8.
            if (offset + 8 > end)
            {
                return false;
            }
            // A 24-bit fragment offset of 0 marks a frame's first fragment; width and height
            // arrive in units of 8 pixels, so 80 means 640.
            int fragmentOffset = (Buffer[offset + 1] << 16) | (Buffer[offset + 2] << 8) | Buffer[offset + 3];
            int type = Buffer[offset + 4];
            int quality = Buffer[offset + 5];
            int width = Buffer[offset + 6] * 8;
            int height = Buffer[offset + 7] * 8;
            offset += 8;

            int restartInterval = 0;
            // Types 64 to 127 carry a restart marker header: a 16-bit interval, then 2 bytes of
            // flags and count, which are skipped.
            if (type >= 64 && type < 128)
            {
                // Restart marker header.
                if (offset + 4 > end)
                {
                    return false;
                }
                restartInterval = (Buffer[offset] << 8) | Buffer[offset + 1];
                offset += 4;
            }

            // Only the first fragment gets the rebuilt JPEG headers; later fragments carry scan
            // data only.
            if (fragmentOffset == 0)
            {
                byte[] lumaTable;
                byte[] chromaTable;
                // A Q of 128 or more means the tables are sent in the packet; otherwise they are
                // derived from Q.
                if (quality >= 128)
                {
                    // Quantization table header: MBZ, precision, 16-bit length, tables.
                    if (offset + 4 > end)
                    {
                        return false;
                    }
                    int length = (Buffer[offset + 2] << 8) | Buffer[offset + 3];
                    offset += 4;
                    // Two 64-byte tables need at least 128 bytes. The first 64 become luma and the
                    // next 64 chroma, and the offset then skips the full declared length.
                    if (length < 128 || offset + length > end)
                    {
                        return false;
                    }
                    lumaTable = Copy(offset, 64);
                    chromaTable = Copy(offset + 64, 64);
                    offset += length;
                }
                else
                {
                    MakeQuantizationTables(quality, out lumaTable, out chromaTable);
                }
                // Bit 0 of the type selects 4:2:2 (0) or 4:2:0 (1) sampling.
                byte[] headers = MakeJpegHeaders(type & 1, width, height, lumaTable, chromaTable, restartInterval);
                Payloads.Add(new RtpPayload(headers, 0, headers.Length));
            }

            Payloads.Add(new RtpPayload(Buffer, offset, end - offset));
            // The Marker packet ends the frame, so an end-of-image marker is added unless the data
            // already ends with FF D9.
            if (Marker && !(end - offset >= 2 && Buffer[end - 2] == 0xFF && Buffer[end - 1] == 0xD9))
            {
                Payloads.Add(new RtpPayload(s_JpegEndOfImage, 0, s_JpegEndOfImage.Length));
            }
            return true;
        }

        /// <summary>
        /// Quantization tables for a Q factor of 1 to 99 (RFC 2435 4.2), in zigzag order.
        /// </summary>
        private static void MakeQuantizationTables(int quality, out byte[] luma, out byte[] chroma)
        {
            // Q is clamped to 1 to 99. Below 50 the scale is 5000/Q, otherwise it is 200 - 2Q. At
            // Q 25 the scale is 200, so a base entry of 16 becomes (16*200+50)/100 = 32. Q 50
            // leaves entries unchanged. Results are clamped to 1 to 255.
            int factor = Math.Max(1, Math.Min(99, quality));
            int scale = factor < 50 ? 5000 / factor : 200 - factor * 2;
            luma = new byte[64];
            chroma = new byte[64];
            for (int i = 0; i < 64; i++)
            {
                luma[i] = (byte)Math.Max(1, Math.Min(255, (JpegTables.LumaQuantizer[i] * scale + 50) / 100));
                chroma[i] = (byte)Math.Max(1, Math.Min(255, (JpegTables.ChromaQuantizer[i] * scale + 50) / 100));
            }
        }

        /// <summary>
        /// SOI, DQT, DRI, SOF0, DHT and SOS of a baseline YUV 4:2:2 (type 0) or 4:2:0 (type 1) JPEG
        /// with the standard Huffman tables.
        /// </summary>
        private static byte[] MakeJpegHeaders(int type, int width, int height, byte[] luma, byte[] chroma, int restartInterval)
        {
            var header = new List<byte> { 0xFF, 0xD8 };

            // Two DQT segments of 65 bytes each: a precision/id byte (table 0, then table 1)
            // followed by 64 values.
            AddMarker(header, 0xDB, 65);
            header.Add(0);
            header.AddRange(luma);
            AddMarker(header, 0xDB, 65);
            header.Add(1);
            header.AddRange(chroma);

            // DRI is written only when the restart header gave a non-zero interval.
            if (restartInterval != 0)
            {
                AddMarker(header, 0xDD, 2);
                AddUInt16(header, restartInterval);
            }

            // SOF0 carries 15 bytes: 8-bit precision, height, width and 3 components. Component 0
            // samples 2x1 (0x21) for 4:2:2 or 2x2 (0x22) for 4:2:0 and uses quant table 0;
            // components 1 and 2 sample 1x1 and use table 1.
            AddMarker(header, 0xC0, 15);
            header.Add(8);
            AddUInt16(header, height);
            AddUInt16(header, width);
            header.Add(3);
            header.AddRange(new byte[] { 0, (byte)(type == 0 ? 0x21 : 0x22), 0 });
            header.AddRange(new byte[] { 1, 0x11, 1 });
            header.AddRange(new byte[] { 2, 0x11, 1 });

            // The DHT class is in the high nibble (0 DC, 1 AC) and the table id in the low nibble;
            // id 0 serves luma and id 1 chroma.
            AddHuffmanTable(header, 0x00, JpegTables.LumaDcCodeLengths, JpegTables.DcSymbols);
            AddHuffmanTable(header, 0x10, JpegTables.LumaAcCodeLengths, JpegTables.LumaAcSymbols);
            AddHuffmanTable(header, 0x01, JpegTables.ChromaDcCodeLengths, JpegTables.DcSymbols);
            AddHuffmanTable(header, 0x11, JpegTables.ChromaAcCodeLengths, JpegTables.ChromaAcSymbols);

            // SOS carries 10 bytes: 3 components, with luma on DC/AC tables 0 and chroma on tables
            // 1, then spectral range 0 to 63 and no successive approximation, as a baseline scan
            // needs.
            AddMarker(header, 0xDA, 10);
            header.Add(3);
            header.AddRange(new byte[] { 0, 0x00, 1, 0x11, 2, 0x11 });
            header.AddRange(new byte[] { 0, 63, 0 });
            return header.ToArray();
        }

        /// <summary>
        /// A marker and its length field; <paramref name="contentLength"/> excludes the 2 length
        /// bytes.
        /// </summary>
        private static void AddMarker(List<byte> header, byte marker, int contentLength)
        {
            header.Add(0xFF);
            header.Add(marker);
            AddUInt16(header, contentLength + 2);
        }

        private static void AddHuffmanTable(List<byte> header, byte tableClassAndId, byte[] codeLengths, byte[] symbols)
        {
            // The content is the class/id byte plus the code length counts and the symbols.
            AddMarker(header, 0xC4, 1 + codeLengths.Length + symbols.Length);
            header.Add(tableClassAndId);
            header.AddRange(codeLengths);
            header.AddRange(symbols);
        }

        private static void AddUInt16(List<byte> header, int value)
        {
            header.Add((byte)(value >> 8));
            header.Add((byte)value);
        }

        #endregion

        private uint ReadUInt32(int offset)
        {
            // Big-endian, as every RTP header field is.
            return (uint)((Buffer[offset] << 24) | (Buffer[offset + 1] << 16) | (Buffer[offset + 2] << 8) | Buffer[offset + 3]);
        }

        /// <summary>
        /// Returns an independent array, so the result survives later reuse of Buffer.
        /// </summary>
        private byte[] Copy(int offset, int length)
        {
            byte[] copy = new byte[length];
            System.Buffer.BlockCopy(Buffer, offset, copy, 0, length);
            return copy;
        }
    }
}
