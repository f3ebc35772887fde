using System.Collections.Generic;

namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Main device entity.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// BAU device main information.
        /// </summary>
        public DeviceInformation DeviceInformation { get; internal set; }

        /// <summary>
        /// List of video sources.
        /// </summary>
        public List<VideoSource> VideoSources { get; internal set; }
    }
}
