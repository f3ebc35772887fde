#region inclusions
using System;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

#endregion

namespace Ion.Services.Core
{
    /// <summary>
    /// Readings carry both a UTC time and a monotonic time; use the monotonic one for intervals,
    /// since wall clock time can jump.
    /// </summary>
    public interface ISensorData
    {
        // Used by SensoryDeviceMonitor to extract data from VariantList ...
        void Deserialize(ref VariantList vaList);

        SensoryDeviceManager.SensorType SensorType { get; }

        bool IsCalibrated { get; }

        /// <summary>
        /// UTC Timestamp
        /// </summary>
        UInt64 Timestamp { get; }

        /// <summary>
        /// UTC timestamp as DateTime object
        /// </summary>
        DateTime TimestampUtc { get; }

        /// <summary>
        /// This is a timestamp based on the monotonic clock.
        /// It is primarily useful for determining time intervals.
        /// The value of zero signifies that this time-stamp is not available.
        /// </summary>
        UInt64 MonotonicTimestamp { get; }

        /// <summary>
        /// This is a timespan measurement based on the monotonic clock - see MonotonicTimestamp
        /// for details.
        /// </summary>
        TimeSpan MonotonicTimeSpan { get; }
    }
}
