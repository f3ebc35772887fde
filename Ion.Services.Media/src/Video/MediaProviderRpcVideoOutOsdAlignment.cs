namespace Ion.Services.Media.Video
{
    /** @brief Alignment of the individual  OSD strings. Absolute alignment uses the
     *         STRING_X_POSITION field in pixels, much make sure it is positive. The Y axis
     *         relies on the POSITION field being either 0 or 1 where 1 forces Y to the bottom.
     *
     */
    public enum MediaProviderRpcVideoOutOsdAlignment
    {
        /// <summary>
        /// Absolute is 0; the named placements follow from 1 in row order.
        /// </summary>
        Absolute = 0,

        TopLeft,
        Top,
        TopRight,

        Left,
        Center,
        Right,

        BottomLeft,
        Bottom,
        BottomRight
    };
}
