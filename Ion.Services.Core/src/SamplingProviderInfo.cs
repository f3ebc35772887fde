using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Core
{
    internal class SystemResource
    {
        /// <summary>
        /// CPU usage the last time it was queried
        /// </summary>
        public double LastCpuUsage;

        /// <summary>
        /// Battery level the last time it was queried
        /// </summary>
        public double LastBatteryLevel;

        /// <summary>
        /// Memory usage the last time it was queried
        /// </summary>
        public double LastMemoryUsage;

        /// <summary>
        /// Storage read the last time it was queried
        /// </summary>
        public double LastStorageRead;

        /// <summary>
        /// Storage write the last time it was queried
        /// </summary>
        public double LastStorageWrite;

        /// <summary>
        /// Temperature of SoC the last time it was queried
        /// </summary>
        public double LastTemperature;
    }

    /// <summary>
    /// Chooses a sampling frequency for the current Provider and keeps, per session id, the time
    /// data was last sent. All access to the session table goes through _lockObject.
    /// </summary>
    internal class SamplingProviderInfo
    {
        #region Variables

        /// <summary>
        /// Variable that holds a reference to the SystemService
        /// </summary>
        private readonly SystemService _ss;

        /// <summary>
        /// Variable that holds a reference to the MetadataService
        /// </summary>
        private readonly MetadataService _mds;

        /// <summary>
        /// Variable that holds the MetadataProvider
        /// </summary>
        public MetadataProvider Provider;

        /// <summary>
        /// Variable that holds the last sent timestamp per sessionId
        /// </summary>
        private readonly Dictionary<string, DateTime> _lastDataSentBySession = new Dictionary<string, DateTime>();

        /// <summary>
        /// Lock object
        /// </summary>
        private readonly object _lockObject = new object();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public SamplingProviderInfo(MetadataService service)
        {
            // SystemService is looked up once here. ActiveInterface is read from it again on every
            // GetSamplingFrequency call.
            _ss = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
            _mds = service;
        }

        /// <summary>
        /// Method that gets the sampling frequency given the link state and data plan
        /// </summary>
        /// <returns>The sampling frequency</returns>
        public int GetSamplingFrequency()
        {
            // This value is returned only when Provider is neither Gps nor SystemResource on a
            // WiFi, LAN or cellular link.
            var frequency = 0;

            // Get active interface
            var iface = _ss.ActiveInterface;

            // Check for WiFi or LAN
            if (iface == "wlan0" || iface == "eth0")
            {
                // On WiFi or LAN, the rates configured on the MetadataService are used.
                if (Provider == MetadataProvider.Gps)
                    return _mds.GpsSampling;

                if (Provider == MetadataProvider.SystemResource)
                    return _mds.SystemResourceSampling;
            }
            // No interface
            else if (String.IsNullOrEmpty(iface) || iface == "none")
            {
                // On Windows, an empty or "none" interface still uses the configured rates. Every
                // other platform gets 3600, and so does any other provider on Windows.
                if (EnvironmentInfo.IsWindowsPlatform())
                {
                    if (Provider == MetadataProvider.Gps)
                        return _mds.GpsSampling;

                    if (Provider == MetadataProvider.SystemResource)
                        return _mds.SystemResourceSampling;
                }

                // Assuming no network, get a really infrequent sample
                return 3600;
            }
            // UMTS or LTE 
            else
            {
                // Get data plan
                var plan = Cellular.CellularDataPlan.Current;

                // Any interface name other than wlan0, eth0, empty or "none" counts as cellular
                // and takes its rates from the current data plan.
                if (Provider == MetadataProvider.Gps)
                    return plan.GpsSamplingOverCellular;

                if (Provider == MetadataProvider.SystemResource)
                    return plan.SystemResourceSamplingOverCellular;
            }

            return frequency;
        }

        /// <summary>
        /// Method that registers a session
        /// </summary>
        /// <param name="id">The session id</param>
        public void RegisterSession(string id)
        {
            // Registering starts a session at DateTime.MinValue. Registering an id that already
            // exists resets it to that value.
            lock (_lockObject)
            {
                _lastDataSentBySession[id] = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Method that unregisters a session
        /// </summary>
        /// <param name="id">The session id</param>
        public void UnregisterSession(string id)
        {
            lock (_lockObject)
            {
                // Unknown ids are ignored.
                if (_lastDataSentBySession.ContainsKey(id))
                    _lastDataSentBySession.Remove(id);
            }
        }

        /// <summary>
        /// Method that returns the last sent data timestamp
        /// </summary>
        /// <param name="id">The session id</param>
        public DateTime GetLastSentData(string id)
        {
            // An unknown id gives DateTime.MinValue, the same value as a registered session that
            // has never sent data.
            var lastSent = DateTime.MinValue;

            lock (_lockObject)
            {
                // Find entry
                _lastDataSentBySession.TryGetValue(id, out lastSent);
            }

            return lastSent;
        }

        /// <summary>
        /// Method that updates the last sent data timestamp
        /// </summary>
        /// <param name="id">The session id</param>
        /// <param name="lastSent">The timestamp</param>
        public void UpdateLastSentData(string id, DateTime lastSent)
        {
            lock (_lockObject)
            {
                // Only registered ids are updated. An update for an unknown or unregistered id is
                // dropped and never re-creates the entry.
                if (_lastDataSentBySession.ContainsKey(id))
                    _lastDataSentBySession[id] = lastSent;
            }
        }
    }
}
