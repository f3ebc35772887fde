/*
 * Describes one video encoder configuration found on a unit: its current encoding, bitrate,
 * framerate and resolution, together with the framerate and bitrate ranges and the resolutions it
 * accepts. All members are unchecked automatic properties, so nothing keeps the current values
 * inside the ranges.
 */
using Ion.Framework.Helpers;
using Ion.Framework.UnitDiscovery;

namespace Ion.Framework.UnitDiscovery
{
    public class DiscoveryVideoEncoder : IDiscoveryVideoEncoder
    {
        #region IDiscoveryVideoEncoder Members

        public string Name
        {
            get;
            set;
        }

        public string Token
        {
            get;
            set;
        }

        public VideoSourceEncoding VideoEncoding
        {
            get;
            set;
        }

        /// <summary>
        /// Video bitrate (bps)
        /// </summary>
        public int Bitrate
        {
            get;
            set;
        }

        /// <summary>
        /// Video Framerate (img per sec)
        /// </summary>
        public int Framerate
        {
            get;
            set;
        }

        public string Resolution
        {
            get;
            set;
        }

        public Int32Range FramerateRange
        {
            get;
            set;
        }

        public Int32Range BitrateRange
        {
            get;
            set;
        }

        /// <summary>
        /// This is held as a single string, not a list, so its format is whatever the filling code
        /// writes.
        /// </summary>
        public string SupportedResolutions
        {
            get;
            set;
        }

        #endregion IDiscoveryVideoEncoder Members

    }
}
