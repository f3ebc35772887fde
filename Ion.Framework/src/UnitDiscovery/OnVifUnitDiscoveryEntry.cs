using Ion.Framework.Helpers;
using System;

namespace Ion.Framework.UnitDiscovery
{
    /// <summary>
    /// Discovery entry for a standard camera, holding its service paths and the offset between the
    /// device clock and the local clock.
    /// </summary>
    public class OnVifUnitDiscoveryEntry : UnitDiscoveryEntry
    {
        /// <summary>
        /// Guards reading the device time together with the local time it was sampled at.
        /// </summary>
        private object m_LockObject = new object();

        private DateTime m_DeviceDateTime = DateTime.UtcNow;
        private DateTime m_LocalDateTime = DateTime.UtcNow;

        /// <summary>
        /// The device service address
        /// </summary>
        public string DeviceService = "/onvif/device_service";
        /// <summary>
        /// The media service address
        /// </summary>
        public string MediaService = "/onvif/device_service";
        /// <summary>
        /// The media2 service address
        /// </summary>
        public string Media2Service = "/onvif/device_service";
        /// <summary>
        /// The imaging service address
        /// </summary>
        public string ImagingService = "/onvif/device_service";
        /// <summary>
        /// The event port service address
        /// </summary>
        public string EventPortService = "/onvif/device_service";
        /// <summary>
        /// The device io port service address
        /// </summary>
        public string DeviceIOPortService = "/onvif/device_service";
        /// <summary>
        /// The PTZ service service address
        /// </summary>
        public string PtzService = "/onvif/device_service";

        /// <summary>
        /// Initializes a new instance of the <see cref="OnVifUnitDiscoveryEntry"/> class.
        /// </summary>
        public OnVifUnitDiscoveryEntry()
        {
        }

        /// <summary>
        /// Only the base fields are copied; service paths, clock values and profile flags revert to
        /// their defaults in the new entry.
        /// </summary>
        public OnVifUnitDiscoveryEntry(OnVifUnitDiscoveryEntry entry)
            : base(entry)
        {
        }

        public DateTime LastDiscoveredTime
        {
            get;
            set;
        }

        public DateTime DeviceDateTime
        {
            get { return m_DeviceDateTime; }
            set { m_DeviceDateTime = value; }
        }

        public DateTime LocalDateTime
        {
            get { return m_LocalDateTime; }
            set { m_LocalDateTime = value; }
        }

        /// <summary>
        /// Current device time estimated as the last device reading plus the local time elapsed
        /// since it was taken. Example: device read 10:00:00 at local 09:59:50, now local 09:59:55,
        /// result 10:00:05.
        /// </summary>
        public DateTime WSSecurityDateTime
        {
            get
            {
                return (DeviceDateTime + (DateTime.UtcNow.Subtract(LocalDateTime)));
            }
        }

        /// <summary>
        /// Indicates if this unit supports onvif profile t
        /// </summary>
        public bool IsOnvifProfileTSupported
        {
            get;
            set;
        }

        public bool IsOnvifProfileGSupported
        {
            get;
            set;
        }

        /// <summary>
        /// Returns both times under the lock so the pair comes from one snapshot; the property
        /// setters do not take this lock.
        /// </summary>
        public DateTime GetDeviceDateTime(out DateTime localTime)
        {
            lock (m_LockObject)
            {
                localTime = m_LocalDateTime;
                return m_DeviceDateTime;
            }
        }

        public DateTime GetLocalDateTime()
        {
            return m_LocalDateTime;
        }
    }
}
