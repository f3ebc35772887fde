/*
 * Holds a device's main details and reports changes through INotifyPropertyChanged, but only for
 * DeviceId, HttpPort, HttpsPort and IsActive; the other properties have internal setters that
 * raise nothing. Each of those four setters compares the new value with its backing field first,
 * so assigning the current value again does nothing. UpdateConnectionInfo refreshes all four from
 * a DeviceActivationInfo through the public setters, so the same port checks and change events
 * apply to it as to direct assignment.
 */
using System;
using System.ComponentModel;

namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// BAU device main information model.
    /// </summary>
    public class DeviceInformation : INotifyPropertyChanged
    {
        /// <summary>
        /// Organization ID.
        /// </summary>
        public string OrganizationId { get; internal set; }

        /// <summary>
        /// Starts as an empty string, so DeviceId reads empty rather than null until it is first
        /// assigned.
        /// </summary>
        private string m_DeviceId = string.Empty;

        /// <summary>
        /// Device ID.
        /// </summary>
        public string DeviceId
        {
            get { return m_DeviceId; }
            set
            {
                // String equality compares the text, so assigning an equal string raises no event.
                if (m_DeviceId != value)
                {
                    m_DeviceId = value;
                    OnPropertyChanged(nameof(DeviceId));
                }
            }
        }

        /// <summary>
        /// Unique ID required by Cloud Connector.
        /// </summary>
        public string CloudDeviceId { get; internal set; }

        /// <summary>
        /// Device display name.
        /// </summary>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// Device short description.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Device MAC address.
        /// </summary>
        public string DeviceMacAddress { get; internal set; }

        /// <summary>
        /// Device model.
        /// </summary>
        public string Model { get; internal set; }

        /// <summary>
        /// Is device disabled.
        /// </summary>
        public bool IsDisabled { get; internal set; }

        /// <summary>
        /// Is device connected to Cloud Connector.
        /// </summary>
        public bool IsCloudConnected { get; internal set; }

        private int m_HttpPort;

        /// <summary>
        /// Device HTTP port.
        /// </summary>
        public int HttpPort
        {
            get { return m_HttpPort; }
            set
            {
                if (m_HttpPort != value)
                {
                    // The range check runs only after the equality test: setting 70000 throws
                    // before the field changes, which keeps the old port and raises no event,
                    // while 0 and 65535 are accepted.
                    if (value > 65535 || value < 0)
                    {
                        throw new ArgumentOutOfRangeException(nameof(HttpPort));
                    }

                    m_HttpPort = value;
                    OnPropertyChanged(nameof(HttpPort));
                }
            }
        }

        private int m_HttpsPort;

        /// <summary>
        /// Device HTTPS port.
        /// </summary>
        public int HttpsPort
        {
            get { return m_HttpsPort; }
            set
            {
                if (m_HttpsPort != value)
                {
                    if (value > 65535 || value < 0)
                    {
                        throw new ArgumentOutOfRangeException(nameof(HttpsPort));
                    }

                    m_HttpsPort = value;
                    OnPropertyChanged(nameof(HttpsPort));
                }
            }
        }

        private bool m_IsActive;

        /// <summary>
        /// Device activation state.
        /// </summary>
        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                if (m_IsActive != value)
                {
                    m_IsActive = value;
                    OnPropertyChanged(nameof(IsActive));
                }
            }
        }

        public void UpdateConnectionInfo(DeviceActivationInfo deviceActivationInfo)
        {
            // Turns the numeric ID into text, so 42 becomes "42"; a null argument throws
            // NullReferenceException here, before any property changes.
            DeviceId = Convert.ToString(deviceActivationInfo.DeviceId);
            HttpPort = deviceActivationInfo.HttpPort;
            // If this setter throws on an out-of-range port, DeviceId and HttpPort keep their new
            // values and IsActive is not updated.
            HttpsPort = deviceActivationInfo.HttpsPort;
            IsActive = deviceActivationInfo.IsActive;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a derived class can change how notifications are raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
