namespace Ion.Framework
{
    public enum GpsStatus
    {
        /// <summary>
        /// Unknown is zero; the other statuses follow in declaration order.
        /// </summary>
        Unknown,
        Searching,
        Online,
        Offline,
        NotDetected,
        NoSatellites
    }
}
