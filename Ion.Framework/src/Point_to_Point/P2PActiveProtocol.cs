namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Http is 0 and so the default value.
    /// </summary>
    public enum P2PActiveProtocol
    {
        /// <summary>
        /// Http protocol.
        /// </summary>
        Http,

        /// <summary>
        /// Rtsp protocol.
        /// </summary>
        Rtsp,
    }
}
