namespace VelmeRio
{
    internal enum RtspIncomingItemType
    {
        /// <summary>
        /// Type of item delivered to the RTSP client.
        /// </summary>
        Response,
        Rtp,
        /// <summary>
        /// No data is carried; marks the end of the connection.
        /// </summary>
        ConnectionLost
    }

    internal sealed class RtspIncomingItem
    {
        public RtspIncomingItemType Type { get; set; }
        public byte Channel { get; set; }
        public byte[] Data { get; set; }
    }
}
