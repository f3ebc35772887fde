using System.Collections.Generic;

namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// ONVIF camera entity.
    /// </summary>
    public class VideoSource
    {
        /// <summary>
        /// Video source ID.
        /// </summary>
        public int Id { get; internal set; }

        /// <summary>
        /// Video source short description.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Video source display name.
        /// </summary>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// Is video source enabled.
        /// </summary>
        public bool Enabled { get; internal set; }

        /// <summary>
        /// Is camera connection established.
        /// </summary>
        public bool IsOnline { get; internal set; }

        /// <summary>
        /// List of video profiles.
        /// </summary>
        public List<VideoProfile> VideoProfiles { get; internal set; }

        /// <summary>
        /// Mapped camera video source ID (in NVR device).
        /// </summary>
        public int VideoSourceId { get; internal set; }
    }
}
