namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Http is the only member, and as 0 it is the default value.
    /// </summary>
    public enum P2PActiveProtocol
    {
        /// <summary>
        /// Http protocol.
        /// </summary>
        Http,
    }
}
