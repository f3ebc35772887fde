namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// A client that connects to a remote media source (HTTP or RTSP) and feeds one stream.
    /// </summary>
    public interface IP2PActiveClient : System.IDisposable
    {
        P2PActiveProtocol Protocol { get; set; }

        uint StreamId { get; }

        /// <summary>
        /// The connection state, lower case ("connected", "notconnected", ...).
        /// </summary>
        string Status { get; }

        /// <summary>
        /// The last state the connection reached.
        /// </summary>
        P2PActiveClientStatus LastKnownStatus { get; }

        bool Streaming { get; }

        string Sprop { get; }

        bool Activate(string FullUri);

        void Shutdown();

        void RequestIFrame();

        bool ForceUnicast();

        bool ForceMulticast(string IpAddr, ushort Port, bool useSSM, string srcAddr);

        void SetFramerateBitrateAndProfileId(double frameRate, int bitRate, string profileId);

        double ShortAverageFrameRate { get; }

        double LongAverageBitRate { get; }
    }
}
