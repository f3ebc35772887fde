namespace Ion.Services.Media.Rtsp
{
    /// <summary>
    /// Writes the fixed 12-byte RTP header (RFC 3550 section 5.1) into a packet buffer, in network
    /// byte order.
    /// </summary>
    internal static class RTPPacketUtil
    {
        /// <summary>
        /// First two bytes: version (2 bits), padding, extension, CSRC count (4 bits), marker and
        /// payload type (7 bits).
        /// </summary>
        public static void WriteHeader(byte[] packet, int version, int padding, int extension, int csrcCount, int marker, int payloadType)
        {
            packet[0] = (byte)(((version & 0x03) << 6) | ((padding & 0x01) << 5) | ((extension & 0x01) << 4) | (csrcCount & 0x0F));
            packet[1] = (byte)(((marker & 0x01) << 7) | (payloadType & 0x7F));
        }

        public static void WriteSequenceNumber(byte[] packet, uint sequenceNumber)
        {
            packet[2] = (byte)(sequenceNumber >> 8);
            packet[3] = (byte)sequenceNumber;
        }

        public static void WriteTS(byte[] packet, uint timestamp)
        {
            WriteUInt32(packet, 4, timestamp);
        }

        public static void WriteSSRC(byte[] packet, uint ssrc)
        {
            WriteUInt32(packet, 8, ssrc);
        }

        private static void WriteUInt32(byte[] packet, int offset, uint value)
        {
            packet[offset] = (byte)(value >> 24);
            packet[offset + 1] = (byte)(value >> 16);
            packet[offset + 2] = (byte)(value >> 8);
            packet[offset + 3] = (byte)value;
        }
    }
}
