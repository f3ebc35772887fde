/*
 * Holds a clip's name, path, creation time, duration, size and action as a settable IClipInfo.
 */
using System;
using Ion.Services.Cloud.Common;

namespace Ion.Services.Cloud {
    public class ClipInfo : IClipInfo {
        public string ClipName { get; set; }
        public string ClipPath { get; set; }
        /// <summary>
        /// Creation time and duration stay at MinValue until assigned.
        /// </summary>
        public DateTime CreationTime { get; set; } = DateTime.MinValue;
        public TimeSpan Duration { get; set; } = TimeSpan.MinValue;
        public long Size { get; set; }
        public string Action { get; set; }
    }
}
