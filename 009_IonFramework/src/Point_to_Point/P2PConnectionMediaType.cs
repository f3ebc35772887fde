namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Undefined is 0, so an unset field reads as Undefined.
    /// </summary>
    public enum P2PConnectionMediaType
    {
        /// <summary>
        /// Undefined connection media type.
        /// </summary>
        Undefined,

        /// <summary>
        /// Video connection
        /// </summary>
        Video,

        /// <summary>
        /// Audio connection
        /// </summary>
        Audio
    }
}
