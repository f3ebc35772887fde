namespace Ion.Services.Web
{
    using Ion.Services.Web.OnVif.Common;

    /// <summary>
    /// EventVideoTimeRange class
    /// </summary>
    public class EventVideoTimeRange
    {
        /// <summary>
        /// Recording token
        /// </summary>
        public string RecordingToken { get; set; }

        /// <summary>
        /// VideoTrack attributes
        /// </summary>
        public TrackAttributes VideoTrackAttribute { get; set; }

        /// <summary>
        /// AudioTrack attributes
        /// </summary>
        public TrackAttributes AudioTrackAttribute { get; set; }

        /// <summary>
        /// findEvent start result construct from the video gen file
        /// </summary>
        public FindEventResult StartEventResult { get; set; } = new FindEventResult();

        /// <summary>
        /// findEvent end result construct from the video gen file
        /// </summary>
        public FindEventResult EndEventResult { get; set; } = new FindEventResult();
    }
}
