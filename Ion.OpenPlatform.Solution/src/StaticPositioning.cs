using System;

namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Static positioning of the device.
    /// </summary>
    public class StaticPositioning
    {
        /// <summary>
        /// Device civic location.
        /// </summary>
        public CivicAddress Address { get; internal set; }

        /// <summary>
        /// Longitude and latitude location of the device.
        /// </summary>
        public Position Position { get; internal set; }

        /// <summary>
        /// Last changed positioning.
        /// </summary>
        public DateTime? LastUpdated { get; internal set; }
    }
}
