/*
 * Adapts the static OnVifNetworkDiscoveryProtocol to IDeviceDiscovery by relaying its device-found
 * and stopped events to this instance's own events. StartDiscovery attaches to the static events
 * at most once, guarded by m_LockObject and m_IsRegistered, and then starts the scan.
 * StopDiscovery or a stopped notification detaches the handlers and clears the flag, so a later
 * start attaches them again. Capability queries pass straight through.
 */
using System;
using System.Net;
using Ion.Framework;
using Ion.OnVif.Discovery;

namespace Ion.OnVif.Discovery.Protocol
{
    [DiscoveryProtocol(UnitDiscoveryProtocol.IonOnVifFramework)]
    public class OnVifDiscovery : IDeviceDiscovery, IDisposable
    {
        public void Dispose()
        {
            StopDiscovery();
        }

        private object m_LockObject = new object();

        /// <summary>
        /// True while this instance's handlers are attached to the static events, so repeated
        /// starts don't attach them twice and relay each device twice.
        /// </summary>
        private bool m_IsRegistered = false;

        public event DeviceDiscoveredHandler DeviceDiscovered;

        public event DeviceDiscoveryStoppedHandler DeviceDiscoveryStopped;

        public OnVifDiscovery()
        {
            // Turns off the HTTP 100-Continue handshake process-wide, so request bodies are sent
            // without waiting for an interim server reply.
            ServicePointManager.Expect100Continue = false;
        }

        public void StartDiscovery(string filter, int timeout, UnitDiscoveryFlags flags)
        {
            lock (m_LockObject)
            {
                if (false == m_IsRegistered)
                {
                    OnVifNetworkDiscoveryProtocol.DeviceDiscovered
                        += OnVifNetworkDiscoveryProtocol_DeviceDiscovered;

                    OnVifNetworkDiscoveryProtocol.DeviceDiscoveryStopped
                        += OnVifNetworkDiscoveryProtocol_DeviceDiscoveryStopped;

                    m_IsRegistered = true;
                }
            }

            // The flag is only ever set here, never cleared, so it stays true for all later
            // starts.
            if (flags.HasFlag(UnitDiscoveryFlags.ForceProfileGDiscoveryConfiguration))
            {
                OnVifNetworkDiscoveryProtocol.ForceProfileG = true;
            }

            OnVifNetworkDiscoveryProtocol.StartDiscovery(filter, timeout);
        }

        public void StopDiscovery()
        {
            lock (m_LockObject)
            {
                // The device handler is detached before stopping, but the stopped handler is kept
                // until afterwards, so a stopped notification raised during StopDiscovery is still
                // relayed.
                OnVifNetworkDiscoveryProtocol.DeviceDiscovered -= OnVifNetworkDiscoveryProtocol_DeviceDiscovered;
                OnVifNetworkDiscoveryProtocol.StopDiscovery();
                OnVifNetworkDiscoveryProtocol.DeviceDiscoveryStopped -= OnVifNetworkDiscoveryProtocol_DeviceDiscoveryStopped;
                m_IsRegistered = false;
            }
        }

        /// <summary>
        /// Retrieves capabilities and services from devices.
        /// Requires a hostname, port, username, password and secured flag.
        /// Returns an IDeviceInformation implementation.
        /// </summary>
        public IDeviceInformation GetCapabilities(string host, int port, string username, string password, bool secured)
        {
            return OnVifNetworkDiscoveryProtocol.GetCapabilities(host, port, username, password, secured);
        }

        public IDeviceInformation GetEncoderCapabilities(string host, int port, string username, string password, string videoSourceToken)
        {
            return OnVifNetworkDiscoveryProtocol.GetEncoderCapabilities(host, port, username, password, videoSourceToken);
        }

        private void OnVifNetworkDiscoveryProtocol_DeviceDiscovered(IDeviceInformation deviceInformation)
        {
            if (null != DeviceDiscovered)
            {
                DeviceDiscovered(deviceInformation);
            }
        }

        private void OnVifNetworkDiscoveryProtocol_DeviceDiscoveryStopped(Ion.Framework.UnitDiscoveryProtocol protocol)
        {
            lock (m_LockObject)
            {
                // Detaches both handlers once the scan ends; the next StartDiscovery reattaches
                // them.
                OnVifNetworkDiscoveryProtocol.DeviceDiscovered -= OnVifNetworkDiscoveryProtocol_DeviceDiscovered;

                OnVifNetworkDiscoveryProtocol.DeviceDiscoveryStopped -= OnVifNetworkDiscoveryProtocol_DeviceDiscoveryStopped;

                m_IsRegistered = false;
            }

            if (null != DeviceDiscoveryStopped)
            {
                DeviceDiscoveryStopped(protocol);
            }
        }
    }
}
