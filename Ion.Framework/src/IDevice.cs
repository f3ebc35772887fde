/*
 * A device that can be started, stopped, monitored and reconfigured, combining IDeviceInfo details
 * with disposal, connection state, and H.264 and MJPEG profile names.
 */
using System;

namespace Ion.Framework
{
	public interface IDevice : IDeviceInfo, IDisposable
	{
        int BoardId { get; }
        bool Enabled { get; }
        string Description { get; set; }

        bool Start();
        /// <summary>
        /// The flag tells the device whether it is stopping because it was deleted.
        /// </summary>
        bool Stop( bool deleted );
        int Heartbeat { get; set; }
        bool IsStarted { get; }

        bool IsConnected { get; }
        /// <summary>
        /// Named DeviceState but typed ConnectionStatus, not the DeviceState enum.
        /// </summary>
        ConnectionStatus DeviceState { get; }

        IConfiguration InternalConfiguration { get; }

        /// <summary>
        /// Starts/Stops the events/alarms
        /// </summary>
        /// <param name="start">If <c>TRUE</c>, starts the events/alarms. If <c>FALSE</c>, stops the events/alarms</param>
        void Events(bool start);

        string PrimaryH264Profile { get; set; }

        string SecondaryH264Profile { get; set; }

        string PrimaryMJPEGProfile { get; set; }

        void RefreshConnectionStatus();

        void UpdateConfigurationToDestination(PropertyNameList propNameList);

        void SetVideoSourceConfigurationFromProfile();

        void MonitorDeviceConfiguration();
    }
}
